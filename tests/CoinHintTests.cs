/*
 * Tests drive a level through the base class helpers OpenLevel, Find and Touch, and advance
 * simulated time with EngineHost.Step and Run. They then check the coin balance in GamePref or
 * PlayerPrefs, the counter text, and which objects exist or are active.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Coins, the coin shop and hints in the level scene (jobs 6 to 10) and the rules they rest on.</summary>
public class CoinHintTests : SceneTest
{
    /// <summary>
    /// Path prefix for the level instance under Canvas/Level. Its name ends in "(Clone)" because
    /// Instantiate names copies that way.
    /// </summary>
    const string Level = "Canvas/Level/Level1(Clone)/";

    static string Counter() => Find<Text>("UpperCanvas/CoinManager/Number").text;

    static void Click() => Find<Button>("Canvas/HintButton").onClick.Invoke();

    /// <summary>
    /// Console.Out is restored in finally, so a throwing action still leaves the console as it was.
    /// </summary>
    static string Log(Action action)
    {
        TextWriter old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    /// <summary>
    /// Only x and y are compared, because the Vector3 becomes a Vector2. within is the largest
    /// allowed distance.
    /// </summary>
    static void Near(Vector2 expected, Vector3 actual, float within = 0.01f) =>
        Assert.True(Vector2.Distance(expected, actual) < within, expected + " vs " + actual);

    [Fact]
    public void CollectCoin()
    {
        OpenLevel(0, 0);
        GameObject coin = GameObject.Find(Level + "Coin");
        Vector3 icon = GameObject.Find("UpperCanvas/CoinManager/Number/Icon").transform.position;
        GameObject character = GameObject.Find(Level + "Character");
        // A character tagged Goal earns nothing from the coin, so only the Player tag pays.
        character.tag = "Goal";
        Touch(Level + "Character", Level + "Coin");
        Assert.Equal(0, GamePref.getCoin());

        character.transform.position = Vector3.zero;
        EngineHost.Step();
        character.tag = "Player";
        Touch(Level + "Character", Level + "Coin");
        Assert.True(!coin.GetComponent<Collider2D>().enabled && coin.GetComponent<AudioSource>().isPlaying);
        // The balance is saved at once, while the counter text only catches up later.
        Assert.Equal(10, PlayerPrefs.GetInt("coin"));
        // The coin flies to the counter icon. At 0.45 s it is still within 30 units of the icon,
        // and by 0.55 s it is destroyed.
        EngineHost.Run(0.45f);
        Assert.NotNull(coin);
        Near(icon, coin.transform.position, 30);
        EngineHost.Run(0.1f);
        Assert.True(coin == null);
        EngineHost.Run(0.3f);
        // At 0.85 s the counter is partway through counting up, and at 1.15 s it reads 10.
        Assert.InRange(int.Parse(Counter()), 1, 9);
        EngineHost.Run(0.3f);
        Assert.Equal("10", Counter());

        // After reopening the level the collected coin stays gone and the counter starts at the
        // saved 10.
        OpenLevel(0, 0);
        Assert.Null(GameObject.Find(Level + "Coin"));
        Assert.Equal("10", Counter());
    }

    [Fact]
    public void OpenCoinShop()
    {
        OpenLevel(0, 0);
        CoinController coins = Find<CoinController>("UpperCanvas/CoinManager");
        coins.showShopCoin();
        ShopCoinController shop = Object.FindObjectOfType<ShopCoinController>();
        Assert.Equal("UpperCanvas", shop.transform.parent.name);
        shop.gameObject.SetActive(false);
        coins.showShopCoin();
        Assert.True(shop.gameObject.activeSelf);
        Assert.Single(Object.FindObjectsOfType<ShopCoinController>());
    }

    [Fact]
    public void HintButton()
    {
        OpenLevel(0, 0);
        // Level 0,0 has no hint button and runs the in-game hint instead.
        Assert.Null(GameObject.Find("Canvas/HintButton"));
        Assert.NotNull(Object.FindObjectOfType<LevelHintControllerInGame>());

        PlayerPrefs.SetInt("coin", 150);
        OpenLevel(0, 1);
        Assert.True(GameObject.Find("Canvas/HintButton/Locked").activeSelf);
        Click();
        EngineHost.Run(0.6f);
        // The balance goes from 150 to 50, so opening this hint costs 100.
        Assert.Equal(50, GamePref.getCoin());
        Assert.True(GamePref.isHintOpened(0, 1));
        Assert.Null(GameObject.Find("Canvas/HintButton/Locked"));
        HintPopupController popup = Object.FindObjectOfType<HintPopupController>();
        Transform content = popup.transform.Find("Background/Content");
        UILine line = Assert.Single(content.GetComponentsInChildren<UILine>());
        Assert.Equal(Vector3.one, popup.transform.Find("Background").localScale);
        // The popup's background scale is already one, and the line's points are checked in world
        // space against (-200,-25), (0,25) and (200,-25).
        Near(new Vector2(-200, -25), line.transform.TransformPoint(line.Points[0]));
        Near(new Vector2(0, 25), line.transform.TransformPoint(line.Points[1]));
        Near(new Vector2(200, -25), line.transform.TransformPoint(line.Points[2]));
        Assert.Null(Object.FindObjectOfType<LevelHintControllerInGame>());

        // A hint that is already opened shows no lock and opens without a second charge, so the
        // balance stays 50.
        OpenLevel(0, 1);
        Assert.Null(GameObject.Find("Canvas/HintButton/Locked"));
        Click();
        Assert.True(Object.FindObjectOfType<HintPopupController>());
        Assert.Equal(50, GamePref.getCoin());
    }

    [Fact]
    public void InGameHint()
    {
        OpenLevel(0, 0);
        Transform hint = GameObject.Find("Canvas/Level/Level1(Clone)").transform.Find("Hint");
        Transform line = hint.Find("Line1");
        Vector2[] points = line.GetComponent<EdgeCollider2D>().points;
        Transform hand = Object.FindObjectOfType<LevelHintHandController>().transform;
        Animator handAnim = hand.Find("Hand").GetComponent<Animator>();
        // The targets are the three line points in world space plus HandTap, with indexes 0 to 3.
        // The hand counts as at a target when it is within 0.5 units.
        Vector2[] keys = { line.TransformPoint(points[0]), line.TransformPoint(points[1]), line.TransformPoint(points[2]), hint.Find("HandTap").position };
        string seen = "";
        var restarts = new System.Collections.Generic.List<int>();
        for (int frame = 0, last = -1; frame < 60 * 30; frame++)
        {
            int key = Array.FindIndex(keys, k => Vector2.Distance(k, hand.position) < 0.5f);
            if (key == 0 && last != 0) restarts.Add(frame);
            // Adds each newly reached index, with "b" when the blinking flag is on. Over 30 s at
            // 60 frames per second the hand goes 1, 2, HandTap while blinking, then 0, and
            // repeats.
            if (key >= 0 && key != last) seen += (last = key) + (handAnim.GetBool("blinking") ? "b" : "");
            EngineHost.Step();
        }
        Assert.Equal("123b0123b01", seen);
        // restarts holds the frames at which the hand arrives at point 0, so one loop lasts about
        // 13.6 to 13.7 s.
        Assert.InRange(restarts[1] - restarts[0], 60 * 13.6f, 60 * 13.7f);
    }

    [Fact]
    public void ShareHint()
    {
        PlayerPrefs.SetInt("coin", 150);
        OpenLevel(0, 1);
        Click();
        EngineHost.Run(0.1f);
        HintPopupController popup = Object.FindObjectOfType<HintPopupController>();
        Button Button(string name) => popup.transform.Find("Background/" + name).GetComponent<Button>();
        // Captures the console output of the Share click to check the share text and the analytics
        // event.
        string log = Log(Button("Share").onClick.Invoke);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Contains("NativeShare: screenshot attached, text=", log);
        Assert.Contains("Please help me pass this level", log);
        Assert.Contains("FirebaseAnalytics: clickedShareOnGamePlay", log);
        Click();
        Assert.True(popup.gameObject.activeSelf);
        Button("Close").onClick.Invoke();
        Assert.False(popup.gameObject.activeSelf);
    }

    [Fact]
    public void HintPrice_BalanceEqualToCostShakesAndSpendsNothing()
    {
        // A balance equal to the 100 price is not enough: the click only shakes the counter with
        // an iTween.
        PlayerPrefs.SetInt("coin", 100);
        OpenLevel(0, 1);
        Click();
        Assert.NotNull(GameObject.Find("UpperCanvas/CoinManager").GetComponent<iTween>());
        Assert.Equal(100, GamePref.getCoin());
        Assert.False(GamePref.isHintOpened(0, 1));
        Assert.Null(Object.FindObjectOfType<HintPopupController>());
    }

    [Fact]
    public void Coin_CollisionAndTriggerTogetherPayOnce()
    {
        OpenLevel(0, 0);
        // Adding a solid BoxCollider2D lets both a collision and a trigger fire, and the coin must
        // still pay 10 only once.
        GameObject.Find(Level + "Coin").AddComponent<BoxCollider2D>().size = new Vector2(40, 40);
        Touch(Level + "Character", Level + "Coin");
        Assert.Equal(10, GamePref.getCoin());
    }

    [Fact]
    public void MoveToPoints_SplitsTimeBySegmentLength()
    {
        var mover = new GameObject("Mover");
        // The path is 30 + 10 = 40 units over 4 s, which is 10 units per second. After 2 s the
        // mover is at (20,0). After 3.5 s it has gone 35 units, 30 along x and 5 up, so it is at
        // (30,5).
        FuncMoveAction.moveToPoints(mover.transform, new[] { Vector2.zero, new Vector2(30, 0), new Vector2(30, 10) }, 4);
        EngineHost.Run(2);
        Near(new Vector2(20, 0), mover.transform.position, 0.5f);
        EngineHost.Run(1.5f);
        Near(new Vector2(30, 5), mover.transform.position, 0.5f);
    }

    [Fact]
    public void ActionMoveTo2D_EndsExactlyOnTargetAfterDelay()
    {
        var mover = new GameObject("Mover");
        mover.transform.position = new Vector3(0.1f, 0.3f, 3);
        mover.AddComponent<ActionMoveTo2D>().init(new Vector2(7.3f, -2.1f), 0.5f, Vector2.zero, 0.25f);
        EngineHost.Run(0.2f);
        // After 0.2 s it has not moved. By 0.8 s it sits exactly on the target, z stays 3, and no
        // TransformAction component is left.
        Assert.Equal(new Vector3(0.1f, 0.3f, 3), mover.transform.position);
        EngineHost.Run(0.6f);
        Assert.Equal(new Vector3(7.3f, -2.1f, 3), mover.transform.position);
        Assert.Null(mover.GetComponent<TransformAction>());
    }
}
