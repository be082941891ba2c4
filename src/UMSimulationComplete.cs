/*
 * Shows the level result screen. gameComplete and gameOver wait for delay and then build a
 * LevelComplete prefab under the given canvas, once only through finished. They fill in stars, a
 * LINES counter and the three button events. A win scores stars from the number of lines drawn and
 * offers a next-level button only when the next ID is a saved level.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;

public class UMSimulationComplete : MonoBehaviour {
    public UnityEvent onNextLevel;
    public UnityEvent onResetButton;
    public UnityEvent onMainMenu;
    /// <summary>
    /// Shared by both coroutines, so whichever ends first shows the screen and the other does
    /// nothing.
    /// </summary>
    [NonSerialized]
    public bool finished;

    public IEnumerator gameComplete(Transform upperCanvas, float delay) {
        yield return new WaitForSeconds(delay);
        if (!finished) {
            finished = true;
            LinePhysics2D playArea = FindObjectOfType<LinePhysics2D>();

            int numberOfStar = getCurrentStar();
            int lines = playArea.lineCount;

            Transform levelComplete = UniGOFunc.Instantiate(Resources.Load("LevelComplete", typeof(Transform)) as Transform, upperCanvas);
            LevelCompleteController controller = levelComplete.GetComponent<LevelCompleteController>();

            // With 4 levels, ID 2 gives 3 < 3, which is false, so the button is shown. ID 3 gives
            // 3 < 4, so it is hidden.
            if (UMPref.numberOfLevel() - 1 < UMSceneSwitch.currentID + 1)
            {
                controller.useNextLevelButton = false;
            }
            else
            {
                controller.useNextLevelButton = true;
            }

            controller.numberOfStar = numberOfStar;
            controller.onMainMenu = onMainMenu;
            controller.onResetButton = onResetButton;
            controller.onNextLevel = onNextLevel;
            controller.parameters = new LevelCompleteController.LevelComplete_Parameter[] {
            new LevelCompleteController.LevelComplete_Parameter("LINES", lines.ToString(), null, "32B000FF")};
        }
    }
    /// <summary>
    /// Stars by line count: up to 2 lines gives 3 stars, up to 4 gives 2, up to 6 gives 1, and more
    /// gives 0. For example, 5 lines gives 1 star.
    /// </summary>
    public int getCurrentStar()
    {
        LinePhysics2D playArea = FindObjectOfType<LinePhysics2D>();
        float lines = playArea.lineCount;

        if (lines <= 2) return 3;
        if (lines <= 4) return 2;
        if (lines <= 6) return 1;
        else return 0;
    }
    /// <summary>
    /// Always zero stars with win set to false. useNextLevelButton is left at the prefab's value.
    /// </summary>
    public IEnumerator gameOver(Transform upperCanvas, float delay) {
        yield return new WaitForSeconds(delay);
        if (!finished) {
            finished = true;
            LinePhysics2D playArea = FindObjectOfType<LinePhysics2D>();

            int numberOfStar = 0;
            int lines = playArea.lineCount;

            Transform levelComplete = UniGOFunc.Instantiate(Resources.Load("LevelComplete", typeof(Transform)) as Transform, upperCanvas);
            LevelCompleteController controller = levelComplete.GetComponent<LevelCompleteController>();
            controller.win = false;
            controller.numberOfStar = numberOfStar;
            controller.onMainMenu = onMainMenu;
            controller.onResetButton = onResetButton;
            controller.onNextLevel = onNextLevel;
            controller.parameters = new LevelCompleteController.LevelComplete_Parameter[] {
            new LevelCompleteController.LevelComplete_Parameter("LINES", lines.ToString(), null, "32B000FF")};
        }
    }
}
