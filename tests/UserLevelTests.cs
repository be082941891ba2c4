/*
 * Walks through the player-made level scenes: the level list, the editor, the simulation and
 * sharing. Static switches such as UMSceneSwitch.currentID, UMLevelInitializer.useOffical and
 * GameGlobalEnviroment.mapID are set before a scene loads, and the scene reads them on load.
 * Levels are stored through UMPref as a saved copy and a separate draft, and tests fill these with
 * small JSON strings from L. Each scene change is followed by Run so the load finishes before
 * objects are looked up.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static LevelScene;
using Object = UnityEngine.Object;

/// <summary>Levels of the player's own: the list, the editor, playing, sharing and the map button (jobs 21 to 25).</summary>
public class UserLevelTests : SceneTest
{
    static void Run() => EngineHost.Run(0.05f);
    static void Load(string scene) { SceneManager.LoadScene(scene); Run(); }
    /// <summary>
    /// The id and flag must be set before loading, because the scene reads them when it starts.
    /// </summary>
    static void Open(string scene, int id, bool official = true) { UMSceneSwitch.currentID = id; UMLevelInitializer.useOffical = official; Load(scene); }
    static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Builds the smallest stored level: L(true, "Box") gives
    /// {"inWater":true,"items":[{"name":"Box"}]}.
    /// </summary>
    static string L(bool water, string item) => $$"""{"inWater":{{(water ? "true" : "false")}},"items":[{"name":"{{item}}"}]}""";
    static string Names(Transform t) => string.Join(",", t.Cast<Transform>().Select(c => c.name));
    /// <summary>
    /// Water is reached through the Canvas, because GameObject.Find does not return inactive
    /// objects.
    /// </summary>
    static bool WaterOn => GameObject.Find("Canvas").transform.Find("Water").gameObject.activeSelf;
    static Transform Container => GameObject.Find("NewItemContainer").transform;
    static Transform Level => GameObject.Find("Canvas/Level").transform;
    static void Press(string button) => Find<Button>(button).onClick.Invoke();
    static UMSimulationStatic State => Object.FindObjectOfType<UMSimulationStatic>();
    static Transform Place(string item) => UniGOFunc.Instantiate(ItemPane.items.First(i => i.name == item), Container);

    /// <summary>
    /// Returns the panel's title, the number of enabled stars, the first parameter row as "label
    /// value", and whether a Next button exists.
    /// </summary>
    static (string, int, string, bool) Panel(LevelCompleteController panel)
    {
        Transform t = panel.transform, row = t.Find("Background/Parameter").GetChild(0);
        return (t.Find("Background/Top/Title/Text").GetComponent<Text>().text,
            t.Find("Background/Top/Star").Cast<Transform>().Count(s => s.GetChild(0).GetComponent<Image>().enabled),
            row.Find("Label").GetComponent<Text>().text + " " + row.Find("Param").GetComponent<Text>().text,
            t.Find("Background/Button/Next level Button") != null);
    }

    [Fact]
    public void LevelList()
    {
        UMPref.saveLevel(1, L(false, "Box"));
        UMLevelInitializer.useOffical = false;
        Load("UMLevelSelect");
        // Saving index 1 lists two levels, shown 1-based, followed by the Plus entry; one page
        // needs no arrows.
        Assert.Equal("Level 1,Level 2,Plus", Names(GameObject.Find("Levels/LevelLayout0").transform));
        Assert.Equal("2", Find<Text>("Level 2/Button/Text").text);
        Assert.Null(GameObject.Find("Panel/Button/Left") ?? GameObject.Find("Panel/Button/Right"));
        Find<Button>("Level 2/Button").onClick.Invoke();
        Run();
        // Picking a level from the list plays its saved copy with useOffical set to true.
        Assert.Equal(("UMSimulation", 1, true, "Box"), (Scene, UMSceneSwitch.currentID, UMLevelInitializer.useOffical, Names(Level)));

        Load("UMLevelSelect");
        Find<Button>("Plus/Button").onClick.Invoke();
        Run();
        // Plus opens the editor on the next free id, 2.
        Assert.Equal(("UMEditor", 2), (Scene, UMSceneSwitch.currentID));

        GameGlobalEnviroment.mapID = 0;
        Load("UMLevelSelect");
        Press("Canvas/Back");
        Run();
        // Back returns to the menu and sets mapID to -1.
        Assert.Equal(("Menu", -1), (Scene, GameGlobalEnviroment.mapID));
    }

    [Fact]
    public void LevelList_PagesOfItemPerLayout()
    {
        UMPref.saveLevel(22, L(false, "Box"));
        UMPref.setLastPlayLevel(23);
        Load("UMLevelSelect");
        Transform levels = GameObject.Find("Panel/Levels").transform;
        // Levels 0 to 22 plus Plus make 24 entries, split into pages of 10, 10 and 4, between two
        // empty padding layouts.
        Assert.Equal("ClampLeft 0,LevelLayout0 10,LevelLayout 2 10,LevelLayout 3 4,ClampRight 0",
            string.Join(",", levels.Cast<Transform>().Select(t => t.name + " " + t.childCount)));
        Assert.Equal("Plus", levels.GetChild(3).GetChild(3).name);
        // Starting with the last played level at 23 shows the Left arrow.
        Assert.NotNull(GameObject.Find("Panel/Button/Left"));
    }

    [Fact]
    public void Editor()
    {
        Open("UMEditor", 0);
        // A new level shows the guide and the item pane, with water off.
        Assert.True(GameObject.Find("Guide") && GameObject.Find("ItemPane/Items") && !WaterOn);
        Place("Box");
        Find<Toggle>("WaterToggle").isOn = true;
        Assert.True(WaterOn);
        Press("Canvas/Test");
        Press("Canvas/Save");
        Run();
        Assert.Equal(("UMSimulation", false, 0, "Box"), (Scene, UMLevelInitializer.useOffical, UMPref.numberOfLevel(), Names(Level)));

        UMSceneSwitch.loadEditor(0);
        Run();
        Transform box = Container.GetChild(0);
        // Reopening a level restores its item as a static body with an RSRegister, turns water
        // back on and hides the guide.
        Assert.Equal(("Box", RigidbodyType2D.Static, true, true), (box.name, box.GetComponent<Rigidbody2D>().bodyType, (bool)box.GetComponent<RSRegister>(), WaterOn));
        Assert.Null(GameObject.Find("Guide"));
        Find<Toggle>("WaterToggle").isOn = false;
        Assert.False(WaterOn);
        Press("Canvas/Close");
        Run();
        // Close returns to the list with no draft left for level 0.
        Assert.Equal(("UMLevelSelect", ""), (Scene, UMPref.loadLevelPreContent(0)));
    }

    [Fact]
    public void Layout_SavedAndRestoredItemForItem()
    {
        Open("UMEditor", 0);
        Transform[] placed = { Place("Ball"), Place("Box") };
        placed[0].localPosition = new Vector3(10, -20, 0);
        placed[1].localRotation = Quaternion.Euler(0, 0, 30);
        placed[1].localScale = new Vector3(2, 3, 1);
        var saved = placed.Select(t => (t.name.Replace("(Clone)", ""), t.localPosition, t.localRotation, t.localScale)).ToArray();
        Find<Toggle>("WaterToggle").isOn = true;
        Press("Canvas/Save");
        Run();
        Assert.Equal(("UMSimulation", true, 1, ""), (Scene, WaterOn, UMPref.numberOfLevel(), UMPref.loadLevelPreContent(0)));
        // Each item comes back with its name without "(Clone)" and its own position, rotation and
        // scale, and water stays on.
        Assert.Equal(saved, Level.Cast<Transform>().Select(t => (t.name, t.localPosition, t.localRotation, t.localScale)));
    }

    [Fact]
    public void Editor_DraftBeforeSaved_ResetAndClose()
    {
        UMPref.saveLevel(0, L(false, "Ball"));
        UMPref.savePreLevel(0, L(true, "Box"));
        Open("UMEditor", 0);
        // The editor opens the draft (wet Box) rather than the saved copy (dry Ball).
        Assert.Equal(("Box", true), (Names(Container), WaterOn));
        Press("Canvas/Reset");
        Run();
        // Reset drops the draft and reloads the saved copy.
        Assert.Equal(("UMEditor", "", "Ball", false), (Scene, UMPref.loadLevelPreContent(0), Names(Container), WaterOn));
        Press("Canvas/Close");
        Run();
        Assert.Equal(("UMSimulation", true, "Ball"), (Scene, UMLevelInitializer.useOffical, Names(Level)));
    }

    [Fact]
    public void PlayIt()
    {
        UMPref.saveLevel(0, L(false, "Ball"));
        UMPref.saveLevel(1, L(false, "Ball"));
        UMPref.savePreLevel(0, L(true, "Box"));
        Open("UMSimulation", 0);
        // The simulation plays the saved copy, not the draft.
        Assert.Equal(("Ball", false), (Names(Level), WaterOn));
        for (int i = 0; i < 3; i++) Stroke(new Vector2(100, 100 + 100 * i), new Vector2(300, 150 + 100 * i));
        State.gameCompleted();
        State.gameOver();
        Run();
        // gameOver after gameCompleted does not replace the win, so exactly one panel exists.
        LevelCompleteController panel = Object.FindObjectsOfType<LevelCompleteController>().Single();
        // Three lines give 2 stars, matching the official star table.
        Assert.Equal(("LEVEL COMPLETE", 2, "LINES 3", true), Panel(panel));
        Press("Button/Next level Button");
        Press("Button/Menu Button");
        Run();
        // Next moves to level 1; the Menu press in the same frame does not change that.
        Assert.Equal(("UMSimulation", 1), (Scene, UMSceneSwitch.currentID));

        // Passing false plays the draft, which here is the wet Box.
        UMSceneSwitch.loadLevel(0, false);
        Run();
        Assert.Equal(("Box", true), (Names(Level), WaterOn));
        State.gameOver();
        Run();
        panel = Object.FindObjectOfType<LevelCompleteController>();
        Assert.Equal(("LEVEL FAILED", 0, "LINES 0", false), Panel(panel));
        Press("Button/Menu Button");
        Run();
        // Failing a draft returns to the editor on the same id.
        Assert.Equal(("UMEditor", 0), (Scene, UMSceneSwitch.currentID));
    }

    [Fact]
    public void Simulation_NextNeverPastLast_ResetEditorAndExit()
    {
        UMPref.saveLevel(1, L(false, "Ball"));
        GameGlobalEnviroment.mapID = 0;
        Open("UMSimulation", 1);
        State.gameCompleted();
        Run();
        // Level 1 is the last one saved, so the panel has no Next button.
        Assert.False(Panel(Object.FindObjectOfType<LevelCompleteController>()).Item4);
        State.nextLevelClicked();
        Run();
        // nextLevelClicked on the last level stays on it.
        Assert.Equal(("UMSimulation", 1), (Scene, UMSceneSwitch.currentID));
        Object.FindObjectOfType<LinePhysics2D>().lineCount = 5;
        State.gameOver();
        Run();
        Press("Button/Reset Button");
        Run();
        // Reset reloads the scene, so the line count starts again at 0.
        Assert.Equal(("UMSimulation", 0), (Scene, Object.FindObjectOfType<LinePhysics2D>().lineCount));
        State.gameOver();
        Run();
        Press("Button/Menu Button");
        Run();
        // Menu leads to the level list and sets mapID to -1.
        Assert.Equal(("UMLevelSelect", -1), (Scene, GameGlobalEnviroment.mapID));

        UMSceneSwitch.loadLevel(1, true);
        Run();
        State.editorButtonClicked();
        Run();
        Assert.Equal(("UMEditor", 1), (Scene, UMSceneSwitch.currentID));
    }

    [Fact]
    public void ShareLevel()
    {
        File.Delete(GlobalFunction.screenShotPath);
        Load("UMSimulation");
        UMShareButton button = Object.FindObjectOfType<UMShareButton>();
        Transform ask = GameObject.Find("UpperCanvas").transform.Find("ShareAsk(Clone)");
        Image shot = ask.Find("Board/Image/Image").GetComponent<Image>();
        // Before sharing, the button is visible, the ask panel is hidden, and the preview already
        // holds a sprite fitted to 1280 / 720.
        Assert.Equal((true, false, 1280f / 720, true), (button.GetComponent<Image>().enabled, ask.gameObject.activeSelf,
            shot.GetComponent<AspectRatioFitter>().aspectRatio, (bool)shot.sprite));
        Press("UpperCanvas/Share");
        Assert.True(ask.gameObject.activeSelf);
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        // Console output is captured only around the share click, so the share message can be
        // checked.
        ask.Find("Board/Share").GetComponent<Button>().onClick.Invoke();
        Console.SetOut(console);
        Assert.False(ask.gameObject.activeSelf);
        // The share click hides the panel and writes the screenshot; the test checks the file's
        // first four bytes.
        Assert.Equal(new byte[] { 0x89, 0x50, 0x4E, 0x47 }, File.ReadAllBytes(GlobalFunction.screenShotPath).Take(4));
        Assert.Contains("NativeShare: file=" + GlobalFunction.screenShotPath, log.ToString());
    }

    [Fact]
    public void UserMadeButtonOnlyOnItsMap()
    {
        GameGlobalEnviroment.mapID = 1;
        GameObject[] buttons = { Make("Map0", null, typeof(UsermadeButtonController)), Make("Map1", null, typeof(UsermadeButtonController)) };
        buttons[1].GetComponent<UsermadeButtonController>().mapID = 1;
        foreach (GameObject b in buttons) b.SetActive(true);
        EngineHost.Step();
        // With mapID set to 1, the button left at its default mapID is destroyed, and only the one
        // set to 1 remains.
        Assert.Equal((false, true), ((bool)buttons[0], (bool)buttons[1]));
    }
}
