/*
 * Builds the level scene's smaller components by hand, wires their fields and checks each one's
 * behaviour frame by frame. Most tests create objects with Make or Ui, set references between
 * them, and only then activate them through On. EngineHost then advances frames or simulated time.
 * Log captures console output so tests can check messages. The last tests check static helpers
 * directly: tree walking, path building, resource export, colour parsing, angle clamping and
 * vector angles.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static LevelScene;
using Object = UnityEngine.Object;

/// <summary>The level scene's other pieces (jobs 11 to 20), the helpers (job 26) and the rules they rest on.</summary>
public class PieceTests : SceneTest
{
    static string Log(Action action)
    {
        // Console output is redirected into a StringWriter, and the finally block restores the old
        // writer even when the action throws.
        var (old, log) = (Console.Out, new StringWriter());
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>
    /// Fields are set while the object is still inactive and it is switched on last, so its
    /// start-up code sees the wired references.
    /// </summary>
    static GameObject On(GameObject go) { go.SetActive(true); return go; }

    /// <summary>
    /// Only x and y are compared, so a difference in z never fails the check.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual) => Assert.True(Vector2.Distance(expected, actual) < 0.01f, expected + " vs " + actual);

    static void Pointer(float x, float y, bool pressed) { EngineHost.SetPointer(new Vector2(x, y), pressed); EngineHost.Step(); }

    [Fact]
    public void LevelBreakPanel()
    {
        // 400 coins pay for exactly the two purchases below and leave 0.
        PlayerPrefs.SetInt("coin", 400);
        GameObject coins = Ui("Coins", null, typeof(CoinController));
        Ui("Number", coins.transform, typeof(Text));
        GameObject panel = Ui("Break", null, typeof(Map2_LevelBreakController));
        Transform board = Ui("Board", panel.transform).transform;
        Button reset = Ui("Reset", board, typeof(Button)).GetComponent<Button>(), next = Ui("Continue", board, typeof(Button)).GetComponent<Button>();
        Ui("Buy", next.transform);
        Ui("Text", Ui("LineCounter", panel.transform, typeof(M2P2_LineCounterController)).transform, typeof(Text));
        var breakPanel = panel.GetComponent<Map2_LevelBreakController>();
        breakPanel.coinController = On(coins).GetComponent<CoinController>();
        string events = "";
        breakPanel.onResetButtonClick.AddListener(() => events += "R");
        breakPanel.onContinueButtonClick.AddListener(() => events += "C");
        EngineHost.Step();

        // show() replaces the panel's own LineCounter child with a "(Clone)" instance, so only the
        // clone can be found afterwards.
        breakPanel.show();
        EngineHost.Step();
        Assert.Null(panel.transform.Find("LineCounter"));
        Text count = panel.transform.Find("LineCounter(Clone)/Text").GetComponent<Text>();
        reset.onClick.Invoke();
        next.onClick.Invoke();
        Assert.Equal("RC", events);

        Assert.True(breakPanel.addAvailableLine(1));
        // The count is read after the first purchase, so the expected text adds only the 3 lines
        // from the second purchase.
        string lines = (int.Parse(count.text) + 3).ToString();
        Assert.True(breakPanel.addAvailableLine(3));
        Assert.Equal((lines, 0), (count.text, GamePref.getCoin()));
        // With no coins left, the purchase is refused, the count stays the same and an iTween is
        // added to the coin display.
        Assert.False(breakPanel.addAvailableLine(1));
        Assert.Equal(lines, count.text);
        Assert.NotNull(coins.GetComponent<iTween>());

        GameObject first = Ui("First", null, typeof(Map2_LevelBreakFirstTime));
        Ui("LineCounter", first.transform, typeof(M2P2_LineCounterController));
        On(first);
        EngineHost.Step();
        first.GetComponent<Map2_LevelBreakFirstTime>().show();
        EngineHost.Step();
        // The first-time panel also ends up with exactly one LineCounter, the clone.
        Assert.Equal("LineCounter(Clone)", Assert.Single(first.GetComponentsInChildren<M2P2_LineCounterController>()).name);
    }

    [Fact]
    public void Magnifier()
    {
        GameObject camera = Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        camera.GetComponent<Camera>().orthographicSize = 360;
        GameObject magnify = Ui("Magnify", null, typeof(MagnifyController));
        Ui("Frame", magnify.transform);
        GameObject mini = Ui("MiniCamera", magnify.transform), image = Ui("Image", magnify.transform);
        mini.SetActive(false); image.SetActive(false);
        GameObject button = Ui("Toggle", null, typeof(Toggle), typeof(MagnifyButton));
        GameObject on = Ui("MagnifyOn", button.transform), off = Ui("MagnifyOff", button.transform);
        magnify.GetComponent<MagnifyController>().button = button.GetComponent<RectTransform>();
        button.GetComponent<MagnifyButton>().magnify = magnify.GetComponent<MagnifyController>();
        Toggle toggle = button.GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(button.GetComponent<MagnifyButton>().showMaginfy);
        On(camera); On(magnify); On(button);
        EngineHost.Step();
        Assert.True(off.activeSelf && !on.activeSelf);

        toggle.isOn = true;
        // Turning the toggle on stores Magnify = 1 and swaps the on and off icons.
        Assert.Equal(1, PlayerPrefs.GetInt("Magnify"));
        Assert.True(on.activeSelf && !off.activeSelf);
        Pointer(640, 360, true);
        // A press at the screen centre leaves the mini camera hidden.
        Assert.False(mini.activeSelf);
        Pointer(640, 360, false);
        Pointer(1000, 600, true);
        Assert.True(mini.activeSelf && image.activeSelf);
        // The mini camera is placed at the pointer minus (640, 360): (1000, 600) gives (360, 240),
        // and moving to (1100, 500) gives (460, 140).
        Near(new Vector2(360, 240), mini.transform.position);
        Pointer(1100, 500, true);
        Near(new Vector2(460, 140), mini.transform.position);
        Pointer(1100, 500, false);
        Assert.False(mini.activeSelf || image.activeSelf);

        toggle.isOn = false;
        // Turning the toggle off deletes the key rather than writing 0.
        Assert.False(PlayerPrefs.HasKey("Magnify"));
        Assert.True(off.activeSelf && !on.activeSelf);
    }

    [Fact]
    public void SettingAndRollMenus()
    {
        // Both menu types share the same open and close behaviour, so one loop tests them both.
        foreach (Type type in new[] { typeof(SettingButtonController), typeof(RollButtonController) })
        {
            GameObject menu = Ui("Menu", null, typeof(Animator), type);
            GameObject content = Ui("Content", menu.transform);
            content.SetActive(false);
            dynamic controller = On(menu).GetComponent(type);
            Animator animator = menu.GetComponent<Animator>();

            controller.showSetting();
            Assert.True(content.activeSelf && animator.GetBool("show"));
            // A second call clears "show", so each call flips the menu open or shut.
            controller.showSetting();
            EngineHost.Run(0.5f);
            Assert.False(animator.GetBool("show"));
            controller.showSetting();
            EngineHost.Run(1);
            Assert.True(content.activeSelf && animator.GetBool("show"));
            controller.showSetting();
            // Closing keeps the content active for about a second: it is still on after 0.9 s and
            // off by 1.1 s.
            EngineHost.Run(0.9f);
            Assert.True(content.activeSelf);
            EngineHost.Run(0.2f);
            Assert.False(content.activeSelf);
        }
    }

    [Fact]
    public void Music()
    {
        OpenLevel(0, 0);
        var music = AutomaticLoopAudioController.instance;
        var source = music.GetComponent<AudioSource>();
        var runs = new List<(string clip, int frames)>();
        // Groups consecutive frames into runs by clip name over 480 frames.
        for (int frame = 0; frame < 60 * 8; frame++, EngineHost.Step())
            if (runs.Count > 0 && runs[^1].clip == source.clip.name) runs[^1] = (runs[^1].clip, runs[^1].frames + 1);
            else runs.Add((source.clip.name, 1));
        Assert.True(runs.Count > 8);
        // The first and last runs may be cut short, so they are skipped; the others last 60 frames
        // for Track1 and 30 for any other clip, give or take one.
        foreach (var run in runs.Skip(1).SkipLast(1)) Assert.InRange(run.frames - (run.clip == "Track1" ? 60 : 30), -1, 1);

        OpenLevel(0, 0);
        // Reopening the level keeps the original music object as the only one.
        Assert.Same(music, Assert.Single(Object.FindObjectsOfType<AutomaticLoopAudioController>()));
        music.destroyBackgroundMusic();
        EngineHost.Step();
        Assert.Empty(Object.FindObjectsOfType<AutomaticLoopAudioController>());
    }

    [Fact]
    public void AdsBannerAndRewardedVideo()
    {
        OpenLevel(0, 0);
        Assert.True(Facebook.Unity.FB.IsInitialized);
        // The banner is held in a private field, so it is read by reflection.
        var banner = (BannerView)typeof(ShowAdmob).GetField("bannerView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ShowAdmob.Instance);
        Assert.True(banner.IsShown);
        GlobalFunction.showAds(false);
        Assert.False(banner.IsShown);
        GlobalFunction.showmyad();
        Assert.True(banner.IsShown);

        var gems = new List<int>();
        var onSuccess = new GlobalFunction.IntEvent();
        onSuccess.AddListener(gems.Add);
        for (int i = 0; i < 6; i++) ShowAdmob.Instance.ShowAd(onSuccess);
        // Six rewarded requests give only five rewards, four of 100 and then one of 50; the sixth
        // gives nothing.
        Assert.Equal(new[] { 100, 100, 100, 100, 50 }, gems);
        DateTime now = DateTime.Now;
        // The stored value is the year, month and day joined without padding, then ":" and the
        // number of views.
        Assert.Equal(now.Year + "" + now.Month + now.Day + ":5", PlayerPrefs.GetString("adsunity"));
    }

    [Fact]
    public void Interstitial_WaitsTimeradSeconds()
    {
        // These calls outside a level come before the counted window, so later counts start from a
        // known point.
        GlobalFunction.showIntersitialAds();
        GlobalFunction.showAds(true);
        OpenLevel(0, 0);
        int shown = InterstitialAd.ShowCount;
        GlobalFunction.showIntersitialAds();
        EngineHost.Run(GlobalVariable.timerad - 1);
        GlobalFunction.showIntersitialAds();
        // Calls before timerad seconds have passed show nothing.
        Assert.Equal(shown, InterstitialAd.ShowCount);
        EngineHost.Run(1);
        GlobalFunction.showIntersitialAds();
        GlobalFunction.showIntersitialAds();
        // Once timerad has passed, only the first of two calls in a row shows an ad, because the
        // wait starts again.
        Assert.Equal(shown + 1, InterstitialAd.ShowCount);
    }

    [Fact]
    public void BackKey()
    {
        int escapes = 0;
        GameObject detector = Make("Escape", null, typeof(EscapeDetector));
        detector.GetComponent<EscapeDetector>().onEscape.AddListener(() => escapes++);
        On(detector);
        EngineHost.SetKey(KeyCode.Escape, true);
        // Holding Escape for two frames counts once; releasing it and pressing again counts a
        // second time.
        EngineHost.Run(2 / 60f);
        EngineHost.SetKey(KeyCode.Escape, false);
        EngineHost.Step();
        EngineHost.SetKey(KeyCode.Escape, true);
        EngineHost.Step();
        Assert.Equal(2, escapes);
    }

    [Fact]
    public void PhysicsAndLayoutPieces()
    {
        foreach (bool trigger in new[] { true, false })
        {
            GameObject destroyer = Make("Destroyer", null, typeof(BoxCollider2D), typeof(ColliderDestroyer)), player = Make("Player", null, typeof(BoxCollider2D)), other = Make("Other", null, typeof(BoxCollider2D), typeof(TriggerImpactAnimation));
            destroyer.GetComponent<BoxCollider2D>().isTrigger = trigger;
            destroyer.GetComponent<ColliderDestroyer>().destroyableTag = new[] { "Player" };
            player.tag = "Player";
            On(destroyer); On(player); On(other);
            string log = Log(() => EngineHost.Run(2 / 60f));
            // The destroyer removes only objects tagged "Player", whether it is a trigger or a
            // solid collider.
            Assert.True(player == null && other != null);
            // The log holds trigger messages in trigger mode and collision messages otherwise,
            // never both.
            Assert.Equal(trigger, log.Contains("Trigger stay"));
            Assert.Equal(!trigger, log.Contains("Collision stay"));
            Object.Destroy(destroyer); Object.Destroy(other);
            EngineHost.Step();
        }

        GameObject edge = Ui("Edge", null, typeof(BoxCollider2D), typeof(BoxCollider2D), typeof(EdgeColliderController));
        Make("Wall", edge.transform, typeof(EdgeCollider2D));
        GameObject updater = Make("Material", null, typeof(EdgeColliderMaterialUpdate));
        var material = updater.GetComponent<EdgeColliderMaterialUpdate>().physicsMaterial = new PhysicsMaterial2D();
        On(edge).GetComponent<RectTransform>().sizeDelta = new Vector2(800, 600);
        BoxCollider2D[] sides = edge.GetComponents<BoxCollider2D>();
        // Each side collider is 1 unit wide and sits just outside the rect: 800 / 2 + 0.5 = 400.5
        // on either side.
        Assert.Equal((new Vector2(-400.5f, 0), new Vector2(400.5f, 0), new Vector2(1, 600)), (sides[0].offset, sides[1].offset, sides[1].size));

        Transform dot = On(Ui("dot2d", null)).transform;
        GameObject path = Make("Path", null, typeof(EdgeCollider2D), typeof(LineRenderer), typeof(EdgeCollider2DtoLineRenderer));
        path.transform.position = new Vector3(10, 10, 0);
        Vector2[] points = { new Vector2(0, 0), new Vector2(30, 0), new Vector2(30, 40) };
        path.GetComponent<EdgeCollider2D>().points = points;
        On(updater); On(path);
        EngineHost.Step();
        Assert.All(edge.GetComponentsInChildren<Collider2D>(), c => Assert.Same(material, c.sharedMaterial));
        // Collider points are copied to the LineRenderer without change.
        Assert.Equal(points.Select(p => (Vector3)p), path.GetComponent<LineRenderer>().positions);
        EngineHost.Run(4.9f);
        Assert.True(dot.position.y < 49);
        EngineHost.Run(0.2f);
        // After about five seconds the dot reaches the last point, (30, 40) plus the path's (10,
        // 10) position.
        Near(new Vector2(40, 50), dot.position);

        Build();
        Transform holder = GameObject.Find("Canvas/Level").transform;
        SetObjectOnTop OnTop(params string[] tags)
        {
            var top = Make("OnTop", null, typeof(SetObjectOnTop)).GetComponent<SetObjectOnTop>();
            (top.tags, top.levelName, top.stopTime) = (tags, "Level1", true);
            top.transform.SetParent(holder, false);
            On(top.gameObject);
            return top;
        }
        var onTop = OnTop("Goal", "Player");
        // With stopTime set, time stops as soon as the component is enabled.
        Assert.Equal(0, Time.timeScale);
        EngineHost.Step();
        Transform level = holder.Find("Level1(Clone)");
        string Order() => string.Join(" ", level.Cast<Transform>().Select(t => t.name));
        Assert.True(onTop != null);
        // The first frame leaves the children unchanged and the component still exists.
        Assert.Equal("Character Goal Danger Coin Hint", Order());
        EngineHost.Step();
        Assert.True(onTop == null);
        // On the second frame, children with the given tags move to the end in their existing
        // order, and the component destroys itself.
        Assert.Equal("Danger Coin Hint Character Goal", Order());

        On(Make("Ignore", null, typeof(IgnoreSetObjOnTop)));
        onTop = OnTop("Danger");
        EngineHost.Step();
        // An IgnoreSetObjOnTop in the scene skips one reorder, and both the marker and the
        // component are removed.
        Assert.True(onTop == null && Object.FindObjectOfType<IgnoreSetObjOnTop>() == null);
        Assert.Equal("Danger Coin Hint Character Goal", Order());

        level.Find("Coin").tag = "Danger";
        OnTop("Danger");
        EngineHost.Step();
        // After Coin is retagged "Danger", Danger and Coin both move to the end.
        Assert.Equal("Hint Character Goal Danger Coin", Order());
    }

    [Fact]
    public void CrossingView()
    {
        var test = Make("Test", null, typeof(Test)).GetComponent<Test>();
        Transform Point(float x, float y) { Transform point = Make("Point", null).transform; point.position = new Vector3(x, y); return point; }
        (test.line1_1, test.line1_2, test.line2_1, test.line2_2) = (Point(0, 0), Point(4, 4), Point(0, 4), Point(4, 0));
        On(test.gameObject);
        EngineHost.Run(2 / 60f);

        Vector2 Cross(float ax, float ay, float bx, float by, float cx, float cy, float dx, float dy) =>
            new Line2(new Vector2(ax, ay), new Vector2(bx, by)).intersec(new Line2(new Vector2(cx, cy), new Vector2(dx, dy)));
        Assert.Equal(new Vector2(2, 2), Cross(0, 0, 4, 4, 0, 4, 4, 0));
        // Parallel lines give NaN.
        Assert.True(float.IsNaN(Cross(0, 0, 4, 0, 0, 1, 4, 1).x));
        // The lines would meet at (2, 2), which is beyond the (0,0)-(1,1) segment, so intersec
        // returns NaN; it treats its lines as segments.
        Assert.True(float.IsNaN(Cross(0, 0, 1, 1, 0, 4, 4, 0).x));
        Assert.True(float.IsNaN(Cross(0, 0, 4, 4, 0, 4, 1, 3).x));
    }

    [Fact]
    public void ParameterRow()
    {
        GameObject row = Ui("Row", null, typeof(InformParameterController));
        Text value = Ui("Param", row.transform, typeof(Text)).GetComponent<Text>(), label = Ui("Label", row.transform, typeof(Text)).GetComponent<Text>();
        RawImage icon = Ui("Icon", row.transform, typeof(RawImage)).GetComponent<RawImage>();
        var parameter = On(row).GetComponent<InformParameterInterface>();
        parameter.setValue(12);
        parameter.setName("LINES");
        Assert.Equal(("12", "LINES"), (value.text, label.text));
        parameter.setIcon("Icons/Coin");
        Assert.Equal("Coin", icon.texture.name);
        // A missing resource is logged and the previous texture is kept.
        Assert.Contains("Not found icon Icons/Missing", Log(() => parameter.setIcon("Icons/Missing")));
        Assert.Equal("Coin", icon.texture.name);
    }

    [Fact]
    public void ResultPanelStarsAndCounter()
    {
        var panel = (Transform)Resources.Load("LevelComplete", typeof(Transform));
        GameObject stars = Object.Instantiate(panel.Find("Background/Top/Star").gameObject);
        EngineHost.Step();
        var controller = stars.GetComponent<LevelComplete_StarController>();
        controller.setValue(2);
        // setValue(2) enables the first two star images and leaves the third off.
        Assert.Equal(new[] { true, true, false }, stars.GetComponentsInChildren<Image>().Select(image => image.enabled));
        controller.playSound(1);
        controller.playSound(2);
        // Only one of the two playSound calls plays a one-shot.
        Assert.Equal(1, stars.GetComponent<AudioSource>().oneShots);

        int completed = 0;
        var counter = Ui("Counter", null, typeof(Animator), typeof(LevelCompleteCounter)).GetComponent<LevelCompleteCounter>();
        counter.onCounterComplete.AddListener(() => completed++);
        On(counter.gameObject);
        counter.countCompleted();
        counter.countCompleted();
        // The completed event fires once, however many times countCompleted is called.
        Assert.Equal(1, completed);
    }

    [Fact]
    public void HelpersTreeRulesAndExport()
    {
        GameObject root = Make("Root", null);
        Transform a = Make("A", root.transform).transform;
        Make("A1", a); Make("A2", a);
        Make("B1", Make("B", root.transform).transform);
        // Children are listed level by level: all direct children first, then their children.
        Assert.Equal(new[] { "A", "B", "A1", "A2", "B1" }, UniGOFunc.getAllChildren(root).Select(go => go.name));
        Assert.Equal("Root/A/A1", UniGOFunc.getPath(a.GetChild(0)));

        string dir = Directory.CreateTempSubdirectory().FullName, cwd = Directory.GetCurrentDirectory();
        // The export writes through a relative "D:" folder, so the test creates that folder in a
        // temp directory and makes it the working directory; the finally block puts the old one
        // back.
        Directory.CreateDirectory(Path.Combine(dir, "D:"));
        try { Directory.SetCurrentDirectory(dir); UniGOFunc.exportResourceName(); }
        finally { Directory.SetCurrentDirectory(cwd); }
        Assert.Contains(". A1_A1 (UnityEngine.GameObject)", File.ReadAllText(Path.Combine(dir, "D:/hadkf.txt")));
    }

    [Fact]
    public void UniversalFunc_ColorClampAndAngleRules()
    {
        Assert.Equal((Color)new Color32(255, 128, 0, 255), UniversalFunc.parseColor("#FF8000"));
        Assert.Equal((Color)new Color32(0, 255, 16, 128), UniversalFunc.parseColor("0x00ff1080"));
        // A three-digit code is rejected, and the given fallback is returned.
        Assert.Equal(Color.red, UniversalFunc.parseColor("#FFF", Color.red));
        // Seven digits are rejected too; without a fallback the result is white.
        Assert.Equal(Color.white, UniversalFunc.parseColor("0x1234567"));

        // With wrap on, 370 in 0..360 becomes 10 and -30 becomes 330, even when the bounds are
        // given in reverse order. With wrap off, values stick to the nearest bound, and equal
        // bounds return that bound.
        Assert.Equal(new[] { 10f, 330f, 360f, 0f, 5f }, new[] { UniversalFunc.clamp(370, 0, 360, true), UniversalFunc.clamp(-30, 360, 0, true),
            UniversalFunc.clamp(370, 0, 360, false), UniversalFunc.clamp(-5, 360, 0, false), UniversalFunc.clamp(7, 5, 5, true) });

        // Angles are in degrees counted counter-clockwise from +x, so (1, -1) gives 315 rather
        // than -45.
        Assert.Equal(new[] { 45f, 90f, 135f, 180f, 225f, 315f }, new[] { new Vector2(1, 1), new Vector2(0, 1), new Vector2(-1, 1),
            new Vector2(-1, 0), new Vector2(-1, -1), new Vector2(1, -1) }.Select(v => (float)Math.Round(UniversalFunc.vector2ToAngle(v), 3)));
    }
}
