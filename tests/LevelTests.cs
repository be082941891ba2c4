/*
 * Plays the official level scene through the SceneTest host and checks what the player sees and
 * what gets saved. Each test opens a level by map and level id, then acts through strokes, pointer
 * presses and timed touches, and advances frames with EngineHost.Step or Run. It then reads the
 * result panel through the Panel, Title and Stars helpers. Those helpers walk fixed child paths
 * under the first LevelCompleteController found, so they assume at most one panel is in the scene.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The official level: open, draw, win, lose and leave the result panel (jobs 1 to 5).</summary>
public class LevelTests : SceneTest
{
    /// <summary>
    /// Returns null while no panel exists, which lets tests assert that the result has not appeared
    /// yet.
    /// </summary>
    static LevelCompleteController Panel() => Object.FindObjectOfType<LevelCompleteController>();

    static string Title() => Panel().transform.Find("Background/Top/Title/Text").GetComponent<Text>().text;

    static int Stars()
    {
        int stars = 0;
        // A star counts only when the Image on its first child is enabled, so a panel showing two
        // stars gives 2.
        foreach (Transform star in Panel().transform.Find("Background/Top/Star")) if (star.GetChild(0).GetComponent<Image>().enabled) stars++;
        return stars;
    }

    [Fact]
    public void OpenLevelByItsIdsOrTheClampedOnes()
    {
        // Negative ids fall back to the first level, whose label reads "1".
        OpenLevel(-1, -1);
        Assert.Equal("1", Find<Text>("UpperCanvas/LevelName/Text").text);
        Assert.NotNull(GameObject.Find("Canvas/Level/Level1(Clone)"));

        // Ids past the end are clamped to map 0, level 1, and the label shows the 1-based number
        // "2".
        OpenLevel(7, 9);
        Assert.Equal((0, 1), (GameGlobalEnviroment.mapID, GameGlobalEnviroment.levelID));
        Assert.Equal("2", Find<Text>("UpperCanvas/LevelName/Text").text);
        Assert.NotNull(GameObject.Find("Canvas/Level/Level2(Clone)"));
    }

    [Fact]
    public void DrawLines()
    {
        OpenLevel(0, 0);
        Stroke(new Vector2(100, 100), new Vector2(300, 150));
        // A press and release at one point must not add a line, so lineCount stays at the single
        // stroke.
        EngineHost.SetPointer(new Vector2(500, 500), true);
        EngineHost.Step();
        EngineHost.SetPointer(new Vector2(500, 500), false);
        EngineHost.Step();

        LinePhysics2D area = Object.FindObjectOfType<LinePhysics2D>();
        Assert.Equal(1, area.lineCount);
        Transform line = area.transform.GetChild(0);
        Vector2[] points = line.GetComponent<EdgeCollider2D>().points;
        // Screen points map to world points by subtracting (640, 360): (100, 100) becomes (-540,
        // -260) and (300, 150) becomes (-340, -210).
        Assert.True(Vector2.Distance(new Vector2(-540, -260), line.TransformPoint(points[0])) < 0.01f);
        Assert.True(Vector2.Distance(new Vector2(-340, -210), line.TransformPoint(points[1])) < 0.01f);
        Assert.Equal(2, line.GetComponent<LineRenderer>().positionCount);
    }

    [Fact]
    public void WinShowsThePanelOnceAndSavesTheStars()
    {
        OpenLevel(0, 0);
        Touch("Character", "Coin");
        Touch("Character", "Goal", 0.5f);
        Assert.True(GameObject.Find("UpperCanvas/Counter").activeSelf);
        // Moving the character off the goal removes the counter, so a win needs the touch held
        // without a break.
        GameObject.Find("Character").transform.position = Vector3.zero;
        EngineHost.Run(0.1f);
        Assert.Null(GameObject.Find("UpperCanvas/Counter"));
        Touch("Character", "Goal", 0.7f);
        // A 0.7-second touch is not yet a win; the panel appears only after the further 0.5
        // seconds below.
        Assert.Null(Panel());
        EngineHost.Run(0.5f);

        Assert.Single(Object.FindObjectsOfType<LevelCompleteController>());
        Assert.Equal("LEVEL COMPLETE", Title());
        Assert.Equal(3, Stars());
        var rows = Panel().transform.Find("Background/Parameter");
        Assert.Equal(3, rows.childCount);
        Assert.Equal("LINES", rows.GetChild(0).Find("Label").GetComponent<Text>().text);
        Assert.Equal(new[] { "0", "10", "10" }, new[] { 0, 1, 2 }.Select(i => rows.GetChild(i).Find("Param").GetComponent<Text>().text));
        Assert.Equal(3, GamePref.getStarPerLevel(0, 0));
        Assert.NotNull(Panel().transform.Find("Background/Button/Next level Button"));
    }

    [Fact]
    public void StarsFollowTheLinesDrawn_OnlyABetterResultIsSaved_NoNextOnTheLastLevel()
    {
        OpenLevel(0, 1);
        var state = Object.FindObjectOfType<GameStateController>();
        var area = Object.FindObjectOfType<LinePhysics2D>();
        int[] stars = new int[8];
        for (int lines = 0; lines < 8; lines++)
        {
            // Stars by line count: 0 to 2 lines give 3, 3 to 4 give 2, 5 to 6 give 1, and 7 gives
            // 0.
            area.lineCount = lines;
            stars[lines] = state.getCurrentStar();
        }
        Assert.Equal(new[] { 3, 3, 3, 2, 2, 1, 1, 0 }, stars);

        // With 2 stars already saved, a 1-star win leaves the saved value at 2.
        GamePref.addStar(0, 1, 2);
        area.lineCount = 5;
        Touch("Character", "Goal", 1.5f);
        Assert.Equal(1, Stars());
        Assert.Equal(2, GamePref.getStarPerLevel(0, 1));
        Assert.Null(Panel().transform.Find("Background/Button/Next level Button"));
    }

    [Fact]
    public void LoseShowsTheFailedPanelAndSavesNothing()
    {
        OpenLevel(0, 0);
        Touch("Character", "Danger", 0.5f);
        Assert.Equal("LEVEL FAILED", Title());
        Assert.Equal(0, Stars());
        Assert.Null(Panel().transform.Find("Background/Button/Next level Button"));
        // -1 marks a level that has never been won.
        Assert.Equal(-1, GamePref.getStarPerLevel(0, 0));
    }

    [Fact]
    public void LeaveTheResultPanel()
    {
        void Press(string button) => Panel().transform.Find("Background/Button/" + button).GetComponent<Button>().onClick.Invoke();
        OpenLevel(0, 0);
        // Running timerad seconds first lets the interstitial show when Next is pressed.
        EngineHost.Run(GlobalVariable.timerad);
        int shown = InterstitialAd.ShowCount;
        Touch("Character", "Goal", 1.5f);
        Press("Next level Button");
        EngineHost.Run(0.5f);
        Assert.Equal(shown + 1, InterstitialAd.ShowCount);
        Assert.Equal("2", Find<Text>("UpperCanvas/LevelName/Text").text);

        Touch("Character", "Danger", 0.5f);
        Press("Reset Button");
        EngineHost.Run(0.5f);
        // Reset reloads the "Level" scene on the same level id and shows no panel.
        Assert.Equal(("Level", 1), (SceneManager.GetActiveScene().name, GameGlobalEnviroment.levelID));
        Assert.Null(Panel());

        // GameOver.reset on a fresh object reloads the current level, which here is Level2.
        LevelScene.Make("GameOver", null, typeof(GameOver)).GetComponent<GameOver>().reset();
        EngineHost.Run(0.5f);
        Assert.NotNull(GameObject.Find("Canvas/Level/Level2(Clone)"));

        Touch("Character", "Danger", 0.5f);
        Press("Menu Button");
        EngineHost.Step();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(0, GameGlobalEnviroment.mapID);
        // Going to the menu right after the Next ad shows no second interstitial.
        Assert.Equal(shown + 1, InterstitialAd.ShowCount);
    }
}
