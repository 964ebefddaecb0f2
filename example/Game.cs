// The host's part, in place of the Unity editor's scenes and prefabs: builds them in code and
// registers them with the stand-in engine. Art is blank: colours only. No game logic here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Setup must run first. It registers every prefab and keeps the ones later code needs in static
/// fields. It then gives Host one builder per scene name, which creates that scene's objects and
/// components and records the button handlers that Commands.Press calls.
/// </summary>
public static class Game
{
    /// <summary>
    /// The emission colours of the stars. The player's and the auto player's stars use playerColor
    /// and the enemy's uses enemyColor, so the colours Show prints tell the sides apart.
    /// </summary>
    public static readonly Color playerColor = new Color(0, 1, 0.8758f);
    public static readonly Color enemyColor = new Color(1, 0.6413f, 0);

    /// What each button's event trigger calls, by the button's object.
    public static readonly Dictionary<GameObject, Action<BaseEventData>> handlers = new Dictionary<GameObject, Action<BaseEventData>>();

    /// <summary>
    /// Set once by Prefabs to what Host.Register returned. Node and StarModel read lightingLine,
    /// baseLine and particle when a make function runs, which is why those three are registered
    /// ahead of the nodes and stars.
    /// </summary>
    static GameObject lightingLine, baseLine, particle, playerStar, enemyStar, autoStar, autoPlanet;
    static GameObject uiText, graphBar, captureIndicator;
    static GameObject[] sounds;

    /// <summary>
    /// Clears handlers first, so a repeated Setup starts empty. The prefabs are registered before
    /// the scenes, because the builders read the prefab fields.
    /// </summary>
    public static void Setup()
    {
        handlers.Clear();
        Prefabs();
        Host.Scene("splashScene", Splash);
        Host.Scene("stageScene", Stage);
        Host.Scene("SettingScene", Setting);
        Host.Scene("gameScene", GameScene);
        Host.Scene("autoPlayScene", AutoPlay);
    }

    /// <summary>
    /// Registers make under "Prefab/" plus the name, for example Prefab/planet, and returns what
    /// Host.Register gives back for that path.
    /// </summary>
    static GameObject Prefab(string name, Func<GameObject> make)
    {
        return Host.Register("Prefab/" + name, make);
    }

    static void Prefabs()
    {
        // Kept in no field, so only its registered path reaches it.
        Prefab("drawObject", () =>
        {
            GameObject go = new GameObject("drawObject");
            go.AddComponent<LineRenderer>();
            go.AddComponent<drawScript>();
            return go;
        });
        // The lineRenderer tag is what Show counts as a lighting line, and every node's and star's
        // lightingLine points at this prefab.
        lightingLine = Prefab("lightingLine", () =>
        {
            GameObject go = Line("lightingLine", 0.05f);
            go.tag = "lineRenderer";
            go.AddComponent<lightDownScript>();
            return go;
        });
        baseLine = Prefab("baseLine", () => Line("baseLine", 0.02f));
        particle = Prefab("particle", () =>
        {
            GameObject go = new GameObject("particle");
            go.AddComponent<ParticleSystemRenderer>();
            go.AddComponent<particleScript>();
            return go;
        });
        // guideLines is false only for autoPlanet, so only it gets no drawBaseLineScript.
        // capturePoint, switchNode and onoffNode differ by tag, and the last two also by script.
        Prefab("planet", () => Node<planetScript>("planet", "planet", true));
        autoPlanet = Prefab("autoPlanet", () => Node<planetScript>("autoPlanet", "planet", false));
        Prefab("circlePlanet", () =>
        {
            GameObject go = Node<planetScript>("circlePlanet", "planet", true);
            go.AddComponent<circlePlanetScript>();
            return go;
        });
        Prefab("capturePoint", () => Node<planetScript>("capturePoint", "capturePoint", true));
        Prefab("switchNode", () => Node<switchNodeScript>("switchNode", "switchNode", true));
        Prefab("onoffNode", () => Node<onoffNodeScript>("onoffNode", "onoffNode", true));
        Prefab("wall", () =>
        {
            // A grey obstacle that is not a node: tagged wall for Show, with a box collider 0.4
            // wide and 6 tall.
            GameObject go = new GameObject("wall") { tag = "wall" };
            go.AddComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(0.4f, 0.4f, 0.4f));
            go.AddComponent<BoxCollider>().size = new Vector3(0.4f, 6, 1);
            return go;
        });
        // enemyStar and autoStar differ only in name and colour; autoStar uses the player's
        // colour.
        enemyStar = Prefab("enemyStar", () => Star("enemyStar", enemyColor));
        autoStar = Prefab("autoStar", () => Star("autoStar", playerColor));
        playerStar = Prefab("playerStar", () =>
        {
            // Unlike Star, the model here is named star and its collider is a trigger, with
            // collisionTriggerDetector on the model. The movement and direction scripts go on the
            // parent, whose identifyPlayer tag is separate from the child's star tag.
            GameObject go = new GameObject("playerStar") { tag = "identifyPlayer" };
            GameObject model = StarModel("star", playerColor, go);
            model.GetComponent<SphereCollider>().isTrigger = true;
            model.AddComponent<collisionTriggerDetector>();
            go.AddComponent<starMoveScript>().baseLine = baseLine;
            go.AddComponent<playerDestroyDirectionScript>();
            return go;
        });
        uiText = Prefab("uiText", () => Holder<Text>("uiText"));
        graphBar = Prefab("graphBar", () => Holder<Image>("graphBar"));
        captureIndicator = Prefab("captureIndicator", () => Holder<MeshRenderer>("captureIndicator"));
        // Three prefabs, touchSound1 to touchSound3, are built alike and all named touchSound;
        // KeptAudio hands the whole array to AFXManagerScript. The make function uses no loop
        // variable, so it gives the same object whenever Host calls it.
        sounds = new GameObject[3];
        for (int i = 0; i < sounds.Length; i++)
        {
            sounds[i] = Prefab("touchSound" + (i + 1), () =>
            {
                GameObject go = new GameObject("touchSound");
                go.AddComponent<AudioSource>();
                go.AddComponent<soundFade>();
                go.AddComponent<touchSoundScript>();
                return go;
            });
        }
    }

    /// <summary>
    /// An object with one component of type T and nothing else. The three UI prefabs made this way
    /// are only handed on to indicateCapturePercent by Indicator.
    /// </summary>
    static GameObject Holder<T>(string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// A line in local space with the same width at both ends. Only point 1 is set, to the object's
    /// own origin.
    /// </summary>
    static GameObject Line(string name, float width)
    {
        GameObject go = new GameObject(name);
        LineRenderer line = go.AddComponent<LineRenderer>();
        line.useWorldSpace = false;
        line.startWidth = width;
        line.endWidth = width;
        line.SetPosition(1, Vector3.zero);
        return go;
    }

    /// <summary>
    /// The constraint to planetScript lets one helper set lightingLine and particleLight for plain
    /// planets and for switchNodeScript and onoffNodeScript. Every node gets white emission, a
    /// sphere collider and lightDownScript, and guideLines adds drawBaseLineScript pointed at
    /// baseLine.
    /// </summary>
    static GameObject Node<T>(string name, string tag, bool guideLines) where T : planetScript
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.AddComponent<MeshRenderer>().material.SetColor("_EmissionColor", Color.white);
        go.AddComponent<SphereCollider>();
        T node = go.AddComponent<T>();
        node.lightingLine = lightingLine;
        node.particleLight = particle;
        if (guideLines) go.AddComponent<drawBaseLineScript>().baseLine = baseLine;
        go.AddComponent<lightDownScript>();
        return go;
    }

    /// <summary>
    /// Builds the tagged, coloured child that Show lists as a star, under parent. It gets the same
    /// lightingLine and particle references that a node gets.
    /// </summary>
    static GameObject StarModel(string name, Color color, GameObject parent)
    {
        GameObject model = new GameObject(name) { tag = "star" };
        model.transform.SetParent(parent.transform);
        model.AddComponent<MeshRenderer>().material.SetColor("_EmissionColor", color);
        model.AddComponent<SphereCollider>();
        starScript star = model.AddComponent<starScript>();
        star.lightingLine = lightingLine;
        star.particleLight = particle;
        return model;
    }

    /// <summary>
    /// The wrapper holds the model as a child named starModel and puts displayCannotSet on the
    /// parent, not on the model.
    /// </summary>
    static GameObject Star(string name, Color color)
    {
        GameObject go = new GameObject(name);
        StarModel("starModel", color, go);
        go.AddComponent<displayCannotSet>();
        return go;
    }

    /// <summary>
    /// With a null parent the object stays at the root.
    /// </summary>
    static GameObject Ui(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static GameObject Image(string name, GameObject parent, Color color)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>().color = color;
        return go;
    }

    /// <summary>
    /// Returns the added component, not the object, so the caller can take its method for handlers
    /// and key the entry by its gameObject.
    /// </summary>
    static T Button<T>(string name, GameObject parent) where T : Component
    {
        return Image(name, parent, Color.white).AddComponent<T>();
    }

    /// <summary>
    /// A Slider with a child image named Handle. The slide command finds the slider by the name
    /// given here.
    /// </summary>
    static GameObject Slider(string name, GameObject parent)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Slider>();
        Image("Handle", go, Color.white);
        return go;
    }

    /// <summary>
    /// The MainCamera tag is what Camera.main finds. orthographicSize is set to 5.4 either way but
    /// counts only when orthographic is true; the stage camera goes by fieldOfView instead.
    /// </summary>
    static GameObject MainCamera(bool orthographic, float z)
    {
        GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
        go.transform.position = new Vector3(0, 0, z);
        Camera camera = go.AddComponent<Camera>();
        camera.orthographic = orthographic;
        camera.orthographicSize = 5.4f;
        return go;
    }

    /// <summary>
    /// Hands the three UI prefabs to indicateCapturePercent. Only the game and auto-play cameras
    /// get it.
    /// </summary>
    static void Indicator(GameObject camera)
    {
        indicateCapturePercent indicator = camera.AddComponent<indicateCapturePercent>();
        indicator.uiTextObject = uiText;
        indicator.captureGraph = graphBar;
        indicator.capturePointIndicator = captureIndicator;
    }

    /// The effect-sound manager and the music, kept across scenes; a later copy removes itself.
    static void KeptAudio()
    {
        // Every scene builder except AutoPlay calls this, so each of those scenes starts with a
        // fresh pair. The AFX manager gets the three touch-sound prefabs.
        GameObject effects = new GameObject("AFXManager");
        effects.AddComponent<AudioSource>();
        effects.AddComponent<AFXManagerScript>().AFXs = sounds;
        GameObject music = new GameObject("BGM");
        music.AddComponent<AudioSource>();
        music.AddComponent<soundFade>();
        music.AddComponent<singleToneBGM>();
    }

    static void Splash()
    {
        GameObject canvas = new GameObject("Canvas");
        splashAnimationScript splash = new GameObject("splash").AddComponent<splashAnimationScript>();
        splash.dots = new GameObject[] { Image("dot1", canvas, Color.white), Image("dot2", canvas, Color.white) };
        // The fade image starts fully transparent, with alpha 0.
        splash.fadeOut = Image("fadeOut", canvas, new Color(0.18f, 0.192f, 0.184f, 0));
        new GameObject("resolution").AddComponent<resolutionSetting>();
        KeptAudio();
    }

    /// Stage buttons 1 to 3, linked 1-2-3, at z = 0 before a perspective camera.
    static void Stage()
    {
        // The perspective camera stands 17.4 units before the buttons. With the default 60° field
        // of view it shows 17.4 × tan 30° ≈ 10.05 units above and below the centre, so on a
        // 1080-pixel-high screen one unit is about 53.75 px, and stage2 at (0, 4) appears about
        // 215 px above the centre.
        GameObject camera = MainCamera(false, -17.4f);
        camera.AddComponent<stageManagerScript>();
        camera.AddComponent<stageCameraMove>();
        camera.AddComponent<SceneChangeMotion>().profile = new PostProcessingProfile();
        camera.AddComponent<drawManager>();
        GameObject canvas = new GameObject("Canvas");
        Ui("StagenameText", canvas).AddComponent<Text>().text = "제 1 우주";
        Vector3[] positions = { new Vector3(-5, 0, 0), new Vector3(0, 4, 0), new Vector3(5, 0, 0) };
        for (int i = 0; i < positions.Length; i++)
        {
            // Show lists objects by the stageButton tag. The names stage1 to stage3 and buttonId 1
            // to 3 both follow i + 1.
            GameObject button = new GameObject("stage" + (i + 1)) { tag = "stageButton" };
            button.transform.position = positions[i];
            button.AddComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(0.4f, 0.4f, 0.4f));
            button.AddComponent<SphereCollider>().radius = 1;
            button.AddComponent<stageButtonScript>().buttonId = i + 1;
            // Each stage names the one before it in the first slot, with -1 for stage 1 and -1 in
            // the other four slots: stage 2 gets {1, -1, -1, -1, -1} and stage 3 gets {2, -1, -1,
            // -1, -1}.
            button.AddComponent<stageLockUnlockScript>().prevStageIds = new int[] { i == 0 ? -1 : i, -1, -1, -1, -1 };
        }
        changeHardMode hardMode = Button<changeHardMode>("hardModeButton", canvas);
        // Keyed by the button's object, so press hardModeButton and press settingButton reach
        // these methods.
        handlers[hardMode.gameObject] = hardMode.modeChangeClicked;
        goSettingScene setting = Button<goSettingScene>("settingButton", canvas);
        handlers[setting.gameObject] = setting.goSetting;
        KeptAudio();
    }

    static void Setting()
    {
        GameObject canvas = new GameObject("Canvas");
        settingManager manager = new GameObject("settingManager").AddComponent<settingManager>();
        // These two are plain images, not button components, and the manager's own methods are
        // registered for them by object.
        manager.lowButton = Image("lowPerformanceButton", canvas, Color.white);
        handlers[manager.lowButton] = manager.changeLowPerformanceButton;
        manager.vibrateButton = Image("vibrateButton", canvas, Color.white);
        handlers[manager.vibrateButton] = manager.changeVibrateButton;
        // MusicSlider and EffectSlider are the names the slide command takes.
        manager.bgmSlider = Slider("MusicSlider", canvas);
        manager.fxSlider = Slider("EffectSlider", canvas);
        goStageSceneButton back = Button<goStageSceneButton>("backButton", canvas);
        handlers[back.gameObject] = back.goStageScene;
        KeptAudio();
    }

    /// An orthographic camera of size 5.4 at z = -10: 100 px a unit, the screen's centre at the
    /// origin.
    static void GameScene()
    {
        GameObject camera = MainCamera(true, -10);
        // touchManager is given the playerStar prefab.
        camera.AddComponent<touchManager>().star = playerStar;
        Indicator(camera);
        camera.AddComponent<SceneChangeMotionInGame>().profile = new PostProcessingProfile();
        camera.AddComponent<startTurnManager>();
        camera.AddComponent<drawManager>();
        GameObject canvas = new GameObject("Canvas");
        GameObject title = Ui("stageNameText", canvas);
        title.AddComponent<Text>();
        title.AddComponent<stageNameAnimation>();
        Image("bar1", title, Color.white);
        Image("bar2", title, Color.white);
        resetGameButton reset = Button<resetGameButton>("reset", canvas);
        handlers[reset.gameObject] = reset.ResetGame;
        startTheGameButton start = Button<startTheGameButton>("start", canvas);
        handlers[start.gameObject] = start.startTheGame;
        goStageSceneButton back = Button<goStageSceneButton>("back", canvas);
        handlers[back.gameObject] = back.goStageScene;
        // A scene-local audio source beside the kept pair from KeptAudio.
        GameObject audio = new GameObject("audioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<soundFade>();
        KeptAudio();
    }

    static void AutoPlay()
    {
        // Unlike the game scene, this one calls no KeptAudio and adds no touchManager or buttons.
        // The auto planet, which has no guide lines, and the two stars are handed to the manager
        // and player scripts instead.
        GameObject camera = MainCamera(true, -10);
        Indicator(camera);
        camera.AddComponent<drawManager>();
        new GameObject("Canvas");
        new GameObject("autoPlayManager").AddComponent<autoPlayManager>().planet = autoPlanet;
        autoPlayerScript player = new GameObject("autoPlayer").AddComponent<autoPlayerScript>();
        player.star = autoStar;
        player.enemyStar = enemyStar;
    }
}
