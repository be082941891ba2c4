/*
 * Builds the Level scene's objects when the host reports that scene loaded, and hands the player's
 * own scenes to UserLevelScenes. Make creates each root inactive, so the Awake of every component
 * on it or its children waits. Build sets the fields that link the objects and only then activates
 * the roots, one after another. MainCamera is also used by UserLevelScenes.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part for the level scene: builds its objects as the scene file would hold them, inactive
/// until all are wired, then active, so each Awake sees the scene whole.
/// </summary>
public static class LevelScene
{
    /// <summary>
    /// These are the scene names given to EngineHost.Start.
    /// </summary>
    public static readonly string[] Scenes = { "Menu", "Level", "UMLevelSelect", "UMEditor", "UMSimulation" };

    /// <summary>A root made here starts inactive; a child joins its parent without moving.</summary>
    public static GameObject Make(string name, Transform parent, params Type[] components)
    {
        // Only a root is deactivated. A child of an inactive root is already inactive in the
        // hierarchy, so its Awake also waits until the root is activated. SetParent with false
        // keeps the child's local values, so the child starts at its parent's origin.
        var go = new GameObject(name);
        if (parent == null) go.SetActive(false);
        else go.transform.SetParent(parent, false);
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, params Type[] components)
    {
        // Adding RectTransform first replaces the plain Transform, so the object can be laid out
        // inside a canvas; the other components are added after it.
        GameObject go = Make(name, parent, typeof(RectTransform));
        foreach (Type type in components) go.AddComponent(type);
        return go;
    }

    /// <summary>Hooked to sceneLoaded: builds the scene that was loaded, the player's own ones with UserLevelScenes.</summary>
    public static void Loaded(Scene scene, LoadSceneMode mode)
    {
        // A name matched by none of these branches, such as "Menu", builds nothing.
        if (scene.name == "Level") Build();
        else if (scene.name == "UMLevelSelect") UserLevelScenes.BuildList();
        else if (scene.name == "UMEditor") UserLevelScenes.BuildEditor();
        else if (scene.name == "UMSimulation") UserLevelScenes.BuildSimulation();
    }

    public static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        // Camera.main looks the camera up by this tag; CanvasWorldSpaceScaler and LinePhysics2D
        // read it.
        camera.tag = "MainCamera";
        // A size of 360 gives a view 720 units high. CanvasWorldSpaceScaler sizes the Level canvas
        // from this: 720 × aspect wide, divided by its x scale.
        camera.GetComponent<Camera>().orthographicSize = 360;
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    public static void Build()
    {
        GameObject camera = MainCamera();

        GameObject canvas = Ui("Canvas", null, typeof(Canvas), typeof(CanvasWorldSpaceScaler));
        Ui("Level", canvas.transform, typeof(GameInitializeLevel));
        Ui("PlayArea", canvas.transform, typeof(LinePhysics2D));

        GameObject upper = Ui("UpperCanvas", null, typeof(Canvas), typeof(NativeShare));
        // Order 1 draws this canvas above the first one, which keeps the default of 0.
        upper.GetComponent<Canvas>().sortingOrder = 1;
        upper.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        GameObject coins = Ui("CoinManager", upper.transform, typeof(CoinController));
        GameObject number = Ui("Number", coins.transform, typeof(Text));
        Ui("Icon", number.transform, typeof(Image));
        Ui("Text", Ui("LevelName", upper.transform, typeof(LevelNameController)).transform, typeof(Text));

        GameObject hint = Ui("HintButton", canvas.transform, typeof(Image), typeof(Button), typeof(HintButtonController));
        Ui("Locked", hint.transform).SetActive(false);
        HintButtonController hintButton = hint.GetComponent<HintButtonController>();
        // These fields are set while every root is still inactive, so they are in place before any
        // Awake or Start of the button runs.
        hintButton.canvas_2 = canvas.transform;
        hintButton.coinController = coins.GetComponent<CoinController>();

        LevelCompleteCounter counter = Ui("Counter", upper.transform, typeof(Animator), typeof(LevelCompleteCounter)).GetComponent<LevelCompleteCounter>();
        counter.idleAnimation = "Idle";
        counter.countingAnimation = "Counting";
        GameStateController state = Make("GameState", upper.transform, typeof(GameStateController)).GetComponent<GameStateController>();
        state.countTime = 1;
        state.upperCanvas = upper.GetComponent<RectTransform>();
        state.levelComplete = Resources.Load("LevelComplete", typeof(Transform)) as Transform;
        state.counter = counter;

        GameObject ads = Make("Ads", null, typeof(ShowAdmob));
        GameObject music = Make("Music", null, typeof(AudioSource), typeof(AutomaticLoopAudioController));
        music.GetComponent<AutomaticLoopAudioController>().audioName = new[] { "Music/Track1", "Music/Track2" };

        // Activation runs the postponed Awake calls root by root in this order, so the tagged
        // camera is active before the canvases look it up.
        foreach (GameObject root in new[] { camera, canvas, upper, ads, music }) root.SetActive(true);
    }
}
