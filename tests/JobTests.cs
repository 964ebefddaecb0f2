/*
 * Drives the game end to end through its scenes. Each test seeds static managers such as
 * stageManagerScript and settingManager, loads a scene through Host, and feeds scripted input with
 * Do. It then advances time with Host.Run or Host.Frame and checks scene names, emission colours,
 * camera position and saved files. Static fields keep their values across Host.Load, so a test
 * sets its unlock flags or mode before loading the scene that reads them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// One test a job, played through the example's scenes and commands.
public class JobTests : GameTest
{
    [Fact]
    public void SplashLoadsTheSaveAndTheSettingsThenOpensStageSelect()
    {
        // The unlock flag and effect volume are saved to disk and then overwritten in memory, so
        // the later assertions pass only if the splash scene reads both back from the files.
        stageManagerScript.stageUnlockStatus[0] = true;
        settingManager.AFXVolume = 0.25f;
        saveGame.SaveData();
        saveGame.SaveSettings();
        stageManagerScript.stageUnlockStatus = new bool[500];
        settingManager.AFXVolume = 1;

        Host.Load("splashScene");
        // Three seconds in, the splash is still showing, and by 4.5 seconds it has moved on; the
        // two checks bracket the moment the scene changes.
        Host.Run(3);
        Assert.Equal("splashScene", Scene);
        Host.Run(1.5f);
        Assert.Equal("stageScene", Scene);
        Assert.True(stageManagerScript.stageUnlockStatus[0]);
        Assert.Equal(0.25f, GameObject.Find("AFXManager").GetComponent<AudioSource>().volume);
        // With only the first unlock flag set, stage2 is expected to glow White.
        Assert.Equal(White, Emission(GameObject.Find("stage2")));
    }

    /// <summary>
    /// Returns the start colour of the one registered line whose transform sits exactly on the
    /// button. Single throws if no line, or more than one, starts there.
    /// </summary>
    static Color Link(string button)
    {
        Vector3 from = GameObject.Find(button).transform.position;
        return drawManager.lineRenderObjectList.Single(line => line.transform.position == from).GetComponent<LineRenderer>().startColor;
    }

    [Fact]
    public void StageSelectColoursAndLinksTheButtonsByTheUnlockTables()
    {
        stageManagerScript.stageUnlockStatus[0] = true;
        Host.Load("stageScene");
        // The table is edited after the load but before the first frame, so the frame's colouring
        // pass already sees the edited prevStageIds entry.
        GameObject.Find("stage2").GetComponent<stageLockUnlockScript>().prevStageIds[1] = 4;
        Host.Frame();
        // In normal mode with stage 1 cleared, the three buttons read Orange, White and Grey, and
        // the links out of stage2 and stage3 carry Orange and Grey.
        Assert.Equal(new[] { Orange, White, Grey }, new[] { "stage1", "stage2", "stage3" }.Select(b => Emission(GameObject.Find(b))));
        Assert.Equal(Orange, Link("stage2"));
        Assert.Equal(Grey, Link("stage3"));

        // Hard mode reads stageHardUnlockStatus instead. The same layout then shows Red, Grey and
        // Grey, and the stage name text turns Red.
        stageManagerScript.isHardMode = true;
        stageManagerScript.stageHardUnlockStatus[0] = true;
        Host.Load("stageScene");
        GameObject.Find("stage2").GetComponent<stageLockUnlockScript>().prevStageIds[1] = 4;
        Host.Frame();
        Assert.Equal(new[] { Red, Grey, Grey }, new[] { "stage1", "stage2", "stage3" }.Select(b => Emission(GameObject.Find(b))));
        Assert.Equal(Grey, Link("stage2"));
        Assert.Equal(Red, GameObject.Find("StagenameText").GetComponent<Text>().color);
    }

    [Fact]
    public void DraggingOrSwipingTheMapMovesTheCameraWhichGlidesOnAfterRelease()
    {
        Host.Load("stageScene");
        Host.Run(1.2f);
        // At release the drag has moved the camera to an x between -2.1 and -2. Over the next
        // second x keeps falling by more than 0.05, which is the glide.
        Do("drag 960 540 1100 540");
        float released = CameraAt.x;
        Assert.InRange(released, -2.1f, -2);
        Host.Run(1);
        Assert.True(CameraAt.x < released - 0.05f);

        // The vertical swipe moves the camera y to between -2.3 and -2. Over the following second
        // y must fall by more than 0.5.
        Do("swipe 960 540 960 680");
        released = CameraAt.y;
        Assert.InRange(released, -2.3f, -2);
        Host.Run(1);
        Assert.True(CameraAt.y < released - 0.5f);
    }

    [Fact]
    public void TappingAStageZoomsAndNamesItTappingElsewhereZoomsOutTappingAgainEnters()
    {
        Host.Load("stageScene");
        Host.Run(1.2f);
        // Tapping screen point (691, 540) selects stage1. The camera settles at (-5, 0, -12), the
        // title shows names[0] and stage1 gains four children.
        Do("click 691 540", "wait 1");
        Assert.Equal(new Vector3(-5, 0, -12), CameraAt);
        Assert.Equal(stageNameAnimation.names[0], TextOf("StagenameText"));
        Assert.Equal(4, GameObject.Find("stage1").transform.childCount);
        Host.Run(0.1f);
        // A tenth of a second later, no touchSound clone is left in the scene.
        Assert.Null(GameObject.Find("touchSound(Clone)"));

        // Tapping empty space zooms back out to z -17.4 (to three decimals). It also restores the
        // default title and removes stage1's four children.
        Do("click 100 100", "wait 1");
        Assert.Equal(-17.4f, CameraAt.z, 3);
        Assert.Equal("제 1 우주", TextOf("StagenameText"));
        Assert.Equal(0, GameObject.Find("stage1").transform.childCount);

        // The two centre touches, one second apart, end in gameScene with loadingStageNumber 1.
        Do("touch 960 540", "wait 1", "touch 960 540", "wait 2");
        Assert.Equal("gameScene", Scene);
        Assert.Equal(1, saveLoadManager.loadingStageNumber);
    }

    [Fact]
    public void TheHardModeButtonSwitchesTheModeAndTheColours()
    {
        stageManagerScript.stageUnlockStatus[0] = true;
        Host.Load("stageScene");
        // Each press flips isHardMode. The first turns the button Red and stage1 White; the second
        // restores the White title and Orange stage1.
        Do("press hardModeButton");
        Assert.True(stageManagerScript.isHardMode);
        Assert.Equal(Red, GameObject.Find("hardModeButton").GetComponent<Image>().color);
        Assert.Equal(White, Emission(GameObject.Find("stage1")));
        Do("press hardModeButton");
        Assert.False(stageManagerScript.isHardMode);
        Assert.Equal(White, GameObject.Find("StagenameText").GetComponent<Text>().color);
        Assert.Equal(Orange, Emission(GameObject.Find("stage1")));
    }

    [Fact]
    public void SettingsTogglesAndSlidersChangeAndAreSavedAndBackReturns()
    {
        Host.Load("SettingScene");
        Do("press vibrateButton", "press lowPerformanceButton", "slide MusicSlider 0.25", "slide EffectSlider 0.5");
        Assert.Equal(Color.grey, GameObject.Find("vibrateButton").GetComponent<Image>().color);
        Assert.Equal(Color.white, GameObject.Find("lowPerformanceButton").GetComponent<Image>().color);

        // The in-memory settings are overwritten before LoadSetting. The tuple then matches only
        // if the sliders and toggles were written to disk when they changed.
        settingManager.volume = settingManager.AFXVolume = 1;
        settingManager.isVibrate = true;
        settingManager.isLowPerformanceMode = false;
        saveGame.LoadSetting();
        Assert.Equal((0.25f, 0.5f, false, true), (settingManager.volume, settingManager.AFXVolume, settingManager.isVibrate, settingManager.isLowPerformanceMode));

        Do("press backButton");
        Assert.Equal("stageScene", Scene);
    }

    [Fact]
    public void StarsFollowThePointerUntilReleaseDrawGuideLinesAndOneDroppedOnAWallIsRemoved()
    {
        Play(2);
        int guideLines = Object.FindObjectsOfType<LineRenderer>().Length;
        // The star follows the pointer and lands where the drag ends: screen (810, 640) becomes
        // world (-1.5, 1, 5). The drag also adds line renderers beyond the count taken before it.
        Do("drag 510 540 810 640");
        Assert.Equal(new Vector3(-1.5f, 1, 5), Assert.Single(PlayerStars()).transform.position);
        Assert.True(Object.FindObjectsOfType<LineRenderer>().Length > guideLines);

        // This second drag ends on a wall, so its star is removed and only the first remains.
        Do("drag 1110 540 1410 540");
        Assert.Single(PlayerStars());

        // The mouse is released away from the board first, so the touch at (1110, 240) alone
        // places the second star at (1.5, -3, 5).
        Host.Mouse(new Vector2(100, 100), false);
        Do("touch 1110 240", "wait 0.1");
        Assert.Equal(2, PlayerStars().Length);
        Assert.Equal(new Vector3(1.5f, -3, 5), PlayerStars()[1].transform.position);
    }

    /// <summary>
    /// True once any capture-point colour count is above zero.
    /// </summary>
    static bool Spreading()
    {
        return Camera.main.GetComponent<indicateCapturePercent>().GetColorsCapturePoint().Sum() > 0;
    }

    [Fact]
    public void TheStartButtonSpaceOrTheLastStarPlacedByTouchStartsTheSpread()
    {
        Play(1);
        // With two stars placed, start does nothing after 1.2 seconds. The third star lets the
        // same press start the game and the spread.
        Do("click 510 540", "click 810 540", "press start", "wait 1.2");
        Assert.False(startTheGameButton.isGameStarted);
        Do("click 1110 540", "press start", "wait 1.2");
        Assert.True(startTheGameButton.isGameStarted && Spreading());

        Play(1);
        // Space after three stars, or a third star placed by touch, starts the spread without the
        // start button.
        Do("click 510 540", "click 810 540", "click 1110 540", "key Space", "wait 1.2");
        Assert.True(Spreading());

        Play(1);
        Do("click 510 540", "click 810 540", "touch 1110 540", "wait 1.2");
        Assert.True(Spreading());
    }

    [Fact]
    public void AWinUnlocksTheStageSavesAndGoesOnToTheNextStage()
    {
        Play(1);
        Do("click 510 540", "click 810 540", "click 1110 540", "press start", "wait 2");
        // Single requires exactly one Text and one Image in the player colour. After two seconds
        // they show 80% and a bar scale between 0.7 and 0.8.
        Text playerText = Object.FindObjectsOfType<Text>().Single(t => t.color.Equals(Game.playerColor));
        Assert.Equal("80%", playerText.text);
        Image playerBar = Object.FindObjectsOfType<Image>().Single(i => i.color.Equals(Game.playerColor));
        Assert.InRange(playerBar.transform.localScale.x, 0.7f, 0.8f);

        // Two seconds later stage 2 is loaded. Stage 1's unlock flag comes back from disk after
        // the in-memory table is wiped, so it was saved.
        Do("wait 2");
        Assert.Equal(2, saveLoadManager.loadingStageNumber);
        Assert.NotNull(GameObject.Find("capturePoint(Clone)"));
        stageManagerScript.stageUnlockStatus = new bool[500];
        saveGame.LoadData();
        Assert.True(stageManagerScript.stageUnlockStatus[0]);
    }

    [Fact]
    public void ALossDimsTheMapRemovesThePlayersStarsAndRestartsTheStage()
    {
        Play(1);
        // After 6.5 seconds the loss has vibrated once and dimmed every planet's emission red
        // below 0.9.
        Do("click 60 40", "click 60 40", "click 60 40", "key Space", "wait 6.5");
        Assert.Equal(1, Host.Vibrations);
        Assert.All(GameObject.FindGameObjectsWithTag("planet"), p => Assert.True(Emission(p).r < 0.9f));

        // One second later the stage restarts: no player stars, planets back to White, and stage 1
        // still locked.
        Do("wait 1");
        Assert.Equal("gameScene", Scene);
        Assert.Empty(PlayerStars());
        Assert.All(GameObject.FindGameObjectsWithTag("planet"), p => Assert.Equal(White, Emission(p)));
        Assert.False(stageManagerScript.stageUnlockStatus[0]);
    }

    [Fact]
    public void TheResetButtonRestartsTheStageAndBackspaceReturnsToStageSelect()
    {
        Play(1);
        // Reset clears the placed star but stays in gameScene.
        Do("click 510 540", "press reset", "wait 1");
        Assert.Empty(PlayerStars());
        Assert.Equal("gameScene", Scene);

        // Backspace half a second into the spread returns to stage select, titled with stage 1's
        // name.
        Do("click 510 540", "click 810 540", "click 1110 540", "key Space", "wait 0.5", "key Backspace", "wait 1");
        Assert.Equal("stageScene", Scene);
        Assert.Equal(stageNameAnimation.names[0], TextOf("StagenameText"));

        Play(1);
        Do("click 60 40", "click 60 40", "click 60 40", "key Space", "wait 2");
        // In this run no planet ends in the player colour after two seconds, and the capture
        // counts sum to 2.
        Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("planet"), p => Emission(p).Equals(Game.playerColor));
        Assert.Equal(2, Camera.main.GetComponent<indicateCapturePercent>().GetColorsCapturePoint().Sum());
    }

    [Fact]
    public void AutoPlayPlaysRoundsAndWritesItsFiles()
    {
        // Both star positions are set before the scene loads. After one second of play there is
        // one percent file and one map file, and more than ten rounds have finished.
        autoPlayManager.starPosition = autoPlayManager.enemyStarPosition = new Vector3(1920, 1080);
        Host.Load("autoPlayScene");
        Host.Run(1);
        Assert.Single(Directory.GetFiles(dataPath, "*(percent).txt"));
        Assert.Single(Directory.GetFiles(dataPath, "*(map for dev).txt"));
        Assert.True(autoPlayManager.winCount + autoPlayManager.loseCount > 10);
    }
}
