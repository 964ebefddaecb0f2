/*
 * Pins down the rules the jobs depend on: how light spreads, which buttons respond, what the save
 * files and map files hold, and how the drawing, material and auto-play helpers behave. Small maps
 * are built with Map, or stock stages are loaded with Play; then emission colours, unlock tables
 * and layouts are read back. Some tests call game classes directly instead of through input, and
 * check exact points, counts and percentages. Layout and the GuideLines helpers turn scene
 * contents into strings and counts that can be compared.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

/// The rules that the jobs rest on.
public class RuleTests : GameTest
{
    [Fact]
    public void LightReachesOnlyWithinRadiusThreeAndNotThroughAWallAndCapturePointsAreCounted()
    {
        // The enemy star sits at the origin. The planet at -3.2 and the capture point at -3.4 are
        // taken, while the planet 4 units up stays White. The planet at (3, 0) also stays White
        // because the wall at (1.5, 0) lies between it and the star.
        Map(9, "enemyStar 0 0", "planet -3.2 0", "planet 0 4", "wall 1.5 0", "planet 3 0", "capturePoint 0 -3.4");
        Play(9);
        Do("key Space", "wait 1.5");
        Assert.Equal(Game.enemyColor, Emission(At("planet", -3.2f, 0)));
        Assert.Equal(Game.enemyColor, Emission(At("capturePoint", 0, -3.4f)));
        Assert.Equal(White, Emission(At("planet", 0, 4)));
        Assert.Equal(White, Emission(At("planet", 3, 0)));
        indicateCapturePercent indicator = Camera.main.GetComponent<indicateCapturePercent>();
        // The counts sum to 2 while capturePointsColor holds a single enemy entry.
        Assert.Equal(2, indicator.GetColorsCapturePoint().Sum());
        Assert.Equal(new[] { Game.enemyColor }, indicator.capturePointsColor);
    }

    [Fact]
    public void TheNearestSourceTakesANodeAnEqualDistanceKeepsTheFirstATieLosesAndTheLoopStops()
    {
        // The enemy star at (-2, 0) takes the planet at the origin, and the player's star placed
        // by the click takes the planet at (0.5, -2).
        Map(9, "enemyStar -2 0", "planet 0 0", "planet 0.5 -2");
        Play(9);
        Do("click 1160 540", "key Space", "wait 1.5");
        Assert.Equal(Game.enemyColor, Emission(At("planet", 0, 0)));
        Assert.Equal(Game.playerColor, Emission(At("planet", 0.5f, -2)));
        // After 1.5 seconds both turn handles are null and the audio volume is 0, so the spread
        // loop has stopped.
        Assert.Null(lightCalculateScript.nextTurn);
        Assert.Null(lightCalculateScript.endTurn);
        Assert.Equal(0, GameObject.Find("audioManager").GetComponent<AudioSource>().volume);

        // One second later the game has vibrated once and stage 9 (index 8) is still locked, so
        // the result counts as a loss.
        Do("wait 1");
        Assert.Equal(1, Host.Vibrations);
        Assert.False(stageManagerScript.stageUnlockStatus[8]);
    }

    /// <summary>
    /// A locked button leaves the default title in place. An open one shows names[buttonId - 1];
    /// for example, buttonId 2 shows names[1].
    /// </summary>
    static void OnlyTheOpenButtonAnswers(string locked, string open)
    {
        Host.Load("stageScene");
        Host.Run(1.2f);
        Tap(locked);
        Assert.Equal("제 1 우주", TextOf("StagenameText"));
        Tap(open);
        Assert.Equal(stageNameAnimation.names[GameObject.Find(open).GetComponent<stageButtonScript>().buttonId - 1], TextOf("StagenameText"));
    }

    [Fact]
    public void StageButtonsAnswerOnlyWhenUnlockedAndAHardWinWithTheNextStageLockedGoesBackToStageSelect()
    {
        stageManagerScript.stageUnlockStatus[0] = true;
        // In normal mode with stage 1 cleared, stage3 is locked and stage2 is open. In hard mode
        // with no hard unlocks, stage2 is locked and stage1 is open.
        OnlyTheOpenButtonAnswers("stage3", "stage2");
        stageManagerScript.isHardMode = true;
        OnlyTheOpenButtonAnswers("stage2", "stage1");

        // A hard win on stage 1, with stage 2 still locked in hard mode, sets the first hard flag
        // and returns to stage select titled with stage 1.
        Play(1);
        Do("click 510 540", "click 810 540", "click 1110 540", "press start", "wait 2.5");
        Assert.Equal("stageScene", Scene);
        Assert.True(stageManagerScript.stageHardUnlockStatus[0]);
        Assert.Equal(stageNameAnimation.names[0], TextOf("StagenameText"));
    }

    [Fact]
    public void SaveGameRoundTripsProgressAndSettingsAndKeepsTheDefaultsWithoutFiles()
    {
        // Loading with no files keeps the defaults: all 500 unlock flags false and vibration on.
        saveGame.LoadData();
        saveGame.LoadSetting();
        Assert.Equal(500, stageManagerScript.stageUnlockStatus.Count(unlocked => !unlocked));
        Assert.True(settingManager.isVibrate);

        stageManagerScript.stageUnlockStatus[2] = true;
        stageManagerScript.stageHardUnlockStatus[1] = true;
        settingManager.volume = 0.3f;
        settingManager.isVibrate = false;
        saveGame.SaveData();
        saveGame.SaveSettings();
        // The tables and settings are reset in memory, so the following loads must restore flags 2
        // and 1 and the volume and vibrate values from disk.
        stageManagerScript.stageUnlockStatus = new bool[500];
        stageManagerScript.stageHardUnlockStatus = new bool[500];
        settingManager.volume = 1;
        settingManager.isVibrate = true;

        saveGame.LoadData();
        saveGame.LoadSetting();
        Assert.True(stageManagerScript.stageUnlockStatus[2] && stageManagerScript.stageHardUnlockStatus[1]);
        Assert.Equal((0.3f, false), (settingManager.volume, settingManager.isVibrate));
    }

    static string Layout()
    {
        // Nodes are gathered by tag. Star-tagged objects are replaced by their parents, since the
        // parent is what the map records.
        var nodes = new[] { "planet", "wall", "capturePoint", "switchNode", "onoffNode" }.SelectMany(GameObject.FindGameObjectsWithTag)
            .Concat(GameObject.FindGameObjectsWithTag("star").Select(star => star.transform.parent.gameObject));
        // Entries are name plus position, sorted so the order FindGameObjectsWithTag returns does
        // not affect the comparison.
        return string.Join("; ", nodes.Select(go => go.name + go.transform.position).OrderBy(s => s));
    }

    [Fact]
    public void SaveMapDataWritesTheSceneForLoadMapDataAndAMissingMapGoesBackToStageSelect()
    {
        Play(2);
        // Moving one planet makes the saved layout differ from the stock stage. The string must
        // contain Vector3's two-decimal text "(1.00, 1.00, 5.00)".
        GameObject.FindGameObjectsWithTag("planet")[0].transform.position = new Vector3(1, 1, 5);
        string saved = Layout();
        saveLoadManager.loadingStageNumber = 7;
        saveLoadManager.SaveMapData();

        Play(7);
        Assert.Equal(saved, Layout());
        Assert.Contains("planet(Clone)(1.00, 1.00, 5.00)", saved);
        // Stage 8 has no saved map here, so loading it falls back to stage select.
        Play(8);
        Assert.Equal("stageScene", Scene);
    }

    [Fact]
    public void OnOffNodesRefuseLightWhileOffAndLightingTheSwitchTurnsThemOn()
    {
        Play(3);
        // One star takes the planet at (-6, 0), but the on-off nodes stay at grey 0.3 while off.
        // With three stars the switch is lit, so every node is on and takes the player colour.
        Do("click 510 540", "key Space", "wait 3");
        Assert.Equal(Game.playerColor, Emission(At("planet", -6, 0)));
        Assert.All(GameObject.FindGameObjectsWithTag("onoffNode"), node => Assert.Equal(new Color(0.3f, 0.3f, 0.3f), Emission(node)));

        Play(3);
        Do("click 510 540", "click 810 540", "click 1110 540", "key Space", "wait 2.5");
        Assert.All(GameObject.FindGameObjectsWithTag("onoffNode"), node => Assert.True(node.GetComponent<onoffNodeScript>().isOn));
        Assert.All(GameObject.FindGameObjectsWithTag("onoffNode"), node => Assert.Equal(Game.playerColor, Emission(node)));
    }

    static int GuideLinesTo(Vector3 point)
    {
        // A base line's end is rebuilt as its transform position plus its second point, less one
        // unit in z. It counts if that end is within 0.01 of the point.
        return UnityEngine.Object.FindObjectsOfType<LineRenderer>().Count(line => line.name == "baseLine(Clone)"
            && Vector3.Distance(line.transform.position + line.GetPosition(1) - new Vector3(0, 0, 1), point) < 0.01f);
    }

    static int GuideLinesFrom(Vector3 point)
    {
        // Start positions are compared exactly, so a line counts only if it begins precisely at
        // the point.
        return UnityEngine.Object.FindObjectsOfType<LineRenderer>().Count(line => line.name == "baseLine(Clone)" && line.transform.position == point);
    }

    [Fact]
    public void CirclingPlanetsMoveWithoutGuideLinesUntilTheTurnStartsThenStopAndDrawThem()
    {
        Play(3);
        GameObject circling = GameObject.Find("circlePlanet(Clone)");
        // Before the turn, no guide line ends at the circling orbit point, and the planet moves
        // within half a second.
        Assert.Equal(0, GuideLinesTo(new Vector3(-6, -3.5f, 5)));
        Vector3 before = circling.transform.position;
        Host.Run(0.5f);
        Assert.NotEqual(before, circling.transform.position);
        Assert.True(circling.GetComponent<planetScript>().GetIsMoving());

        // Space freezes the planet: its position is unchanged a second later, and guide lines
        // start from where it stopped.
        Do("key Space");
        Vector3 stopped = circling.transform.position;
        Host.Run(1);
        Assert.Equal(stopped, circling.transform.position);
        Assert.False(circling.GetComponent<planetScript>().GetIsMoving());
        Assert.True(GuideLinesFrom(stopped) > 0);
    }

    [Fact]
    public void DrawManagerDrawsItsShapesAndClearDrawKeepsThoseNotMarkedForRemoval()
    {
        Host.Load("stageScene");
        Host.Frame();
        GameObject parent = GameObject.Find("stage1");
        // The baseline count lets clearDraw's effect be measured against lines the scene had
        // already registered.
        int kept = drawManager.lineRenderObjectList.Count;
        // Point 25 of a 50-point loop is halfway round, so with radius 2 it lands at (-2, 0, 0).
        GameObject circle = drawManager.drawCircle(50, 2, parent);
        LineRenderer line = circle.GetComponent<LineRenderer>();
        Assert.True(line.loop && line.positionCount == 50 && circle.transform.parent == parent.transform);
        Assert.True(Vector3.Distance(new Vector3(-2, 0, 0), line.GetPosition(25)) < 1e-4f);
        // The four-point ellipse starts at (1, 0, 0) and reaches (0, 2, 0) a quarter turn later.
        // It sits 10 units above the parent in z.
        GameObject ellipse = drawManager.drawEllipse(4, 2, 1, 2, parent);
        Assert.True(Vector3.Distance(new Vector3(0, 2, 0), ellipse.GetComponent<LineRenderer>().GetPosition(1)) < 1e-4f);
        Assert.Equal(new Vector3(1, 0, 0), ellipse.GetComponent<LineRenderer>().GetPosition(0));
        Assert.Equal(parent.transform.position + new Vector3(0, 0, 10), ellipse.transform.position);
        // The diamond is placed 5 units below the parent in z; its second point is (1, 0, 0).
        GameObject diamond = drawManager.drawDiamond(0.1f, 2, 4, Color.white, Color.white, parent, false);
        Assert.Equal(new Vector3(1, 0, 0), diamond.GetComponent<LineRenderer>().GetPosition(1));
        Assert.Equal(parent.transform.position - new Vector3(0, 0, 5), diamond.transform.position);
        // The third point's y is √3, the height of an equilateral triangle with side 2. With the
        // final argument true, the triangle has no parent.
        GameObject triangle = drawManager.drawTriangle(0.1f, 2, Color.white, parent, true);
        Assert.Equal(Mathf.Sqrt(3), triangle.GetComponent<LineRenderer>().GetPosition(2).y, 5);
        Assert.Null(triangle.transform.parent);

        // After a frame, Unity's == null reports the circle, ellipse and triangle destroyed. The
        // diamond, drawn with false, survives, so the list ends one above the baseline.
        drawManager.clearDraw();
        Host.Frame();
        Assert.True(circle == null && ellipse == null && triangle == null && diamond != null);
        Assert.Equal(kept + 1, drawManager.lineRenderObjectList.Count);

        // Destroying stage1 takes the diamond with it. The next clearDraw drops the dead entry,
        // bringing the count back to the baseline.
        UnityEngine.Object.Destroy(parent);
        Host.Frame();
        drawManager.clearDraw();
        Assert.Equal(kept, drawManager.lineRenderObjectList.Count);
    }

    [Fact]
    public void MaterialFactoryKeepsOneMaterialPerShaderAndThrowsForAnUnknownOne()
    {
        // The shader is registered under Shaders/Bloom so Get can find it. The material is cached
        // per shader, named "PostFX - Bloom" and flagged DontSave.
        Host.Register("Shaders/Bloom", () => new Shader { name = "Hidden/Post FX/Bloom" });
        MaterialFactory factory = new MaterialFactory();
        Material material = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(material, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal(("PostFX - Bloom", HideFlags.DontSave), (material.name, material.hideFlags));
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Unknown"));

        // Dispose destroys the cached material, so the next Get builds a new one.
        factory.Dispose();
        Host.Frame();
        Assert.True(material == null);
        Assert.NotSame(material, factory.Get("Hidden/Post FX/Bloom"));
    }

    [Fact]
    public void ChangeMapSeekStoresTheWinRateForEachOfThe121EnemyPositionsThenStops()
    {
        // Three wins and one loss store 3 / (3 + 1) = 75% at mapPercent[0], reset both counters
        // and advance mapSeek to 1.
        autoPlayManager.winCount = 3;
        autoPlayManager.loseCount = 1;
        autoPlayManager.ChangeMapSeek();
        Assert.Equal((75f, 0, 0, 1), (autoPlayManager.mapPercent[0], autoPlayManager.winCount, autoPlayManager.loseCount, autoPlayManager.mapSeek));

        // At seek 120, one win and no losses store 100% in the last slot and move the seek to 121.
        autoPlayManager.mapSeek = 120;
        autoPlayManager.winCount = 1;
        autoPlayManager.ChangeMapSeek();
        Assert.Equal((100f, 0, 121), (autoPlayManager.mapPercent[120], autoPlayManager.winCount, autoPlayManager.mapSeek));
        // At seek 121 the call changes nothing: winCount stays 1 and the seek stays 121.
        autoPlayManager.winCount = 1;
        autoPlayManager.ChangeMapSeek();
        Assert.Equal((1, 121), (autoPlayManager.winCount, autoPlayManager.mapSeek));
    }
}
