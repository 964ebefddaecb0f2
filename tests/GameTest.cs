using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Each test starts from a reset stand-in, the game's statics at their defaults, the example's
/// scenes and prefabs, and fresh data and save folders; it ends with no callback having thrown.
public abstract class GameTest : IDisposable
{
    protected static readonly Color White = new Color(1, 1, 1), Orange = new Color(1, 0.6413f, 0), Red = new Color(1, 0, 0), Grey = new Color(0.4f, 0.4f, 0.4f);
    protected readonly string dataPath = Directory.CreateTempSubdirectory("game").FullName;

    protected GameTest()
    {
        Host.Reset();
        Directory.CreateDirectory(dataPath + "/map");
        foreach (string map in Directory.GetFiles(AppContext.BaseDirectory + "map")) File.Copy(map, dataPath + "/map/" + Path.GetFileName(map));
        Host.Paths(dataPath, dataPath + "/save");
        lightCalculateScript.nextTurn = lightCalculateScript.endTurn = lightCalculateScript.newGame = null;
        saveLoadManager.loadingStageNumber = -1;
        stageManagerScript.stageUnlockStatus = new bool[500];
        stageManagerScript.stageHardUnlockStatus = new bool[500];
        stageManagerScript.isHardMode = false;
        settingManager.volume = settingManager.AFXVolume = 1;
        settingManager.isVibrate = true;
        settingManager.isLowPerformanceMode = false;
        autoPlayManager.winCount = autoPlayManager.loseCount = autoPlayManager.mapSeek = 0;
        autoPlayManager.starPosition = autoPlayManager.enemyStarPosition = Vector3.zero;
        autoPlayManager.mapLocation = null;
        Game.Setup();
    }

    public void Dispose()
    {
        Directory.Delete(dataPath, true);
        Assert.Equal(0, Host.Exceptions);
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static Vector3 CameraAt { get { return Camera.main.transform.position; } }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands) Commands.Run(command, TextWriter.Null);
    }

    /// Enters a stage as its stage button does, once the fade-in is over.
    protected static void Play(int stage)
    {
        saveLoadManager.loadingStageNumber = stage;
        Host.Load("gameScene");
        Host.Run(1.5f);
    }

    /// Clicks a stage button where the stage camera shows it now, and waits for the zoom.
    protected static void Tap(string button)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(button).transform.position);
        Do(string.Format(CultureInfo.InvariantCulture, "click {0} {1}", p.x, p.y), "wait 1");
    }

    /// Writes map n from lines "prefab x y", as the game's own map type.
    protected void Map(int n, params string[] objects)
    {
        saveLoadManager.mapData map = new saveLoadManager.mapData();
        foreach (string[] w in objects.Select(o => o.Split(' ')))
        {
            Vector3 at = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 5);
            map.objects.Add(new saveLoadManager.mapObject { name = w[0], position = at });
        }
        File.WriteAllText(dataPath + "/map/stage" + n + ".json", JsonUtility.ToJson(map));
    }

    /// The node (or star, by its parent) of that tag at world point (x, y).
    protected static GameObject At(string tag, float x, float y)
    {
        return GameObject.FindGameObjectsWithTag(tag).Single(go => Vector3.Distance(go.transform.position, new Vector3(x, y, 5)) < 0.01f);
    }

    protected static Color Emission(GameObject go)
    {
        return go.GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
    }

    protected static string TextOf(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    protected static GameObject[] PlayerStars()
    {
        return GameObject.FindGameObjectsWithTag("identifyPlayer");
    }
}
