/*
 * Builds the objects of the three user-level scenes in the same way as LevelScene: inactive roots
 * made through Make and Ui, wired, then activated. BuildList lays out a strip of levels inside a
 * scroll panel. BuildEditor connects the item pane, the guide and the water toggle.
 * BuildSimulation repeats the Level scene's camera, play area and upper canvas, and routes the
 * result panel's events to the simulation state.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static LevelScene;

/// <summary>
/// The host's part for the scenes of the player's own levels (UMLevelSelect, UMEditor, UMSimulation):
/// builds their objects, and wires their buttons, as the scene files would hold them.
/// </summary>
public static class UserLevelScenes
{
    /// <summary>
    /// Each call makes an object with an Image and a Button under parent and adds onClick as a
    /// run-time listener; the created object is not returned.
    /// </summary>
    static void Button(string name, Transform parent, UnityAction onClick) =>
        Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>().onClick.AddListener(onClick);

    public static void BuildList()
    {
        GameObject canvas = Ui("Canvas", null, typeof(Canvas), typeof(UMLevelSelectController));
        GameObject panel = Ui("Panel", canvas.transform, typeof(ScrollRect));
        panel.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 500);
        GameObject levels = Ui("Levels", panel.transform, typeof(HorizontalLayoutGroup));
        // The scroll rect moves the Levels row. ClampLeft and ClampRight enclose the LevelLayout
        // between them, which holds one Level entry and one Plus entry.
        panel.GetComponent<ScrollRect>().content = levels.GetComponent<RectTransform>();
        Ui("ClampLeft", levels.transform);
        Transform layout = Ui("LevelLayout", levels.transform).transform;
        Ui("Text", Ui("Button", Ui("Level", layout).transform, typeof(Button)).transform, typeof(Text));
        Ui("Button", Ui("Plus", layout).transform, typeof(Button));
        Ui("ClampRight", levels.transform);
        Transform arrows = Ui("Button", panel.transform).transform;
        Ui("Left", arrows);
        Ui("Right", arrows);
        panel.AddComponent<UMLevelsPanelController>();
        Button("Back", canvas.transform, canvas.GetComponent<UMLevelSelectController>().backToMenu);
        canvas.SetActive(true);
    }

    public static void BuildEditor()
    {
        GameObject canvas = Ui("Canvas", null, typeof(Canvas), typeof(UMEditorController));
        GameObject guide = Ui("Guide", canvas.transform, typeof(GuideController));
        // The guide and the item list start hidden. ItemPane.show activates the items later, while
        // the pane object itself stays active.
        guide.SetActive(false);
        Ui("Items", Ui("ItemPane", canvas.transform, typeof(ItemPane)).transform).SetActive(false);
        GameObject water = Ui("Water", canvas.transform);
        Ui("WaterToggle", canvas.transform, typeof(Toggle), typeof(UMWater)).GetComponent<UMWater>().water = water.transform;
        // The initializer is given the hidden guide before the canvas is activated.
        Ui("NewItemContainer", canvas.transform, typeof(UMEditorLevelInitializer)).GetComponent<UMEditorLevelInitializer>().guide = guide.transform;
        UMEditorController editor = canvas.GetComponent<UMEditorController>();
        Button("Save", canvas.transform, editor.save);
        Button("Test", canvas.transform, editor.test);
        Button("Reset", canvas.transform, editor.reset);
        Button("Close", canvas.transform, editor.close);
        canvas.SetActive(true);
    }

    public static void BuildSimulation()
    {
        GameObject camera = MainCamera();
        GameObject canvas = Ui("Canvas", null, typeof(Canvas));
        GameObject water = Ui("Water", canvas.transform);
        // On activation, this initializer's Awake shows or hides this Water from the inWater flag
        // of the loaded level.
        Ui("Level", canvas.transform, typeof(UMLevelInitializer)).GetComponent<UMLevelInitializer>().water = water.transform;
        Ui("PlayArea", canvas.transform, typeof(LinePhysics2D));
        GameObject upper = Ui("UpperCanvas", null, typeof(Canvas), typeof(NativeShare), typeof(UMSimulationStatic), typeof(UMSimulationComplete));
        upper.GetComponent<Canvas>().sortingOrder = 1;
        UMSimulationStatic state = upper.GetComponent<UMSimulationStatic>();
        // Each of the panel's three events is created here with one listener on the simulation
        // state: next level, reset and main menu.
        UMSimulationComplete complete = upper.GetComponent<UMSimulationComplete>();
        (complete.onNextLevel = new UnityEvent()).AddListener(state.nextLevelClicked);
        (complete.onResetButton = new UnityEvent()).AddListener(state.resetButtonClicked);
        (complete.onMainMenu = new UnityEvent()).AddListener(state.exitButtonClicked);
        GameObject share = Ui("Share", upper.transform, typeof(Image), typeof(Button), typeof(UMShareButton));
        // Loading with a type filter returns a UMShareAsk or null, so the cast does not throw.
        share.GetComponent<UMShareButton>().shareAskPanelPrefab = (UMShareAsk)Resources.Load("ShareAsk", typeof(UMShareAsk));
        share.GetComponent<Button>().onClick.AddListener(share.GetComponent<UMShareButton>().buttonClicked);
        // The canvas is activated before the upper canvas, so the level's items are built in the
        // Level object's Awake before the upper canvas's components wake.
        foreach (GameObject root in new[] { camera, canvas, upper }) root.SetActive(true);
    }
}
