/*
 * Handlers for the simulation scene. They start the result coroutines on the sibling
 * UMSimulationComplete and handle the exit, reset, next and editor buttons. clicked lets only the
 * first button press act, since each press switches scenes.
 */
using UnityEngine;

public class UMSimulationStatic : MonoBehaviour {
    bool clicked;

    public void gameCompleted() {
        StartCoroutine(GetComponent<UMSimulationComplete>().
                gameComplete(UniGOFunc.uppderCanvas().transform, 0));
    }

    public void gameOver() {
        StartCoroutine(GetComponent<UMSimulationComplete>().
                gameOver(UniGOFunc.uppderCanvas().transform, 0));
    }

    public void exitButtonClicked() {
        if (clicked) return;
        clicked = true;
        // Official plays return to the menu; test runs from the editor return to the editor for
        // the same ID.
        if (UMLevelInitializer.useOffical) {
            UMSceneSwitch.toMenu();
        }
        else {
            UMSceneSwitch.loadEditor(UMSceneSwitch.currentID);
        }
    }

    public void resetButtonClicked() {
        if (clicked) return;
        clicked = true;
        SceneSwitch.reloadCurrentScene();
    }

    public void nextLevelClicked() {
        if (clicked) return;
        clicked = true;
        // The next ID is capped at the last saved level. With 4 levels, ID 3 gives min(3, 4) = 3,
        // so the same level reloads.
        UMSceneSwitch.loadLevel(Mathf.Min(UMPref.numberOfLevel()-1, UMSceneSwitch.currentID + 1), true);
    }

    public void editorButtonClicked() {
        if (clicked) return;
        clicked = true;
        UMSceneSwitch.loadEditor(UMSceneSwitch.currentID);
    }
}
