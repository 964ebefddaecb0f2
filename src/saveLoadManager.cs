using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Reads and writes the stage maps: map/stage&lt;n&gt;.json under Application.dataPath, a list of
/// prefab names and positions.
/// </summary>
public class saveLoadManager : MonoBehaviour
{
    /// <summary>
    /// The stage being played; -1 while no stage has been chosen.
    /// </summary>
    public static int loadingStageNumber = -1;

    [System.Serializable]
    public class mapObject
    {
        public string name;
        public Vector3 position;
    }

    [System.Serializable]
    public class mapData
    {
        public List<mapObject> objects = new List<mapObject>();
    }

    static string MapPath(int stageNumber)
    {
        return Application.dataPath + "/map/stage" + stageNumber + ".json";
    }

    /// <summary>
    /// Puts each prefab of the map ("Prefab/" + its name) at its position. With no map for that
    /// stage (past the last one), it goes back to stage select.
    /// </summary>
    public static void LoadMapData(int stageNumber)
    {
        if (!File.Exists(MapPath(stageNumber)))
        {
            SceneManager.LoadScene("stageScene");
            return;
        }
        mapData map = JsonUtility.FromJson<mapData>(File.ReadAllText(MapPath(stageNumber)));
        foreach (mapObject o in map.objects)
        {
            Instantiate(Resources.Load("Prefab/" + o.name) as GameObject, o.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Writes the nodes, walls and enemy stars of the scene as they stand to the map of
    /// loadingStageNumber, so that LoadMapData rebuilds them.
    /// </summary>
    public static void SaveMapData()
    {
        mapData map = new mapData();
        foreach (string tag in new string[] { "planet", "wall", "capturePoint", "switchNode", "onoffNode" })
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                AddMapObject(map, go);
            }
        }
        // The player's stars are placed in play, so only the enemy stars belong to the map.
        foreach (GameObject star in GameObject.FindGameObjectsWithTag("star"))
        {
            if (star.transform.parent.tag != "identifyPlayer")
            {
                AddMapObject(map, star.transform.parent.gameObject);
            }
        }
        Directory.CreateDirectory(Application.dataPath + "/map");
        File.WriteAllText(MapPath(loadingStageNumber), JsonUtility.ToJson(map));
    }

    static void AddMapObject(mapData map, GameObject go)
    {
        mapObject o = new mapObject();
        o.name = go.name.Replace("(Clone)", "");
        o.position = go.transform.position;
        map.objects.Add(o);
    }
}
