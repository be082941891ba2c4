/*
 * Button handlers for the user-level editor. Each one runs at most once per scene because of
 * touched, since each ends by switching scenes. save keeps the layout as the level's content and
 * plays it as official. test keeps it as a draft and plays it as unofficial. reset drops the draft
 * and reopens the editor. close plays an existing level or returns to the menu for a new one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UMEditorController : MonoBehaviour {
    /// <summary>
    /// Set by the first handler to run, so double taps cannot start two scene loads or writes.
    /// </summary>
    bool touched = false;
    public void save() {
        if (touched) return;
        touched = true;
        string newContent = getValue();
        // Clears the draft first; the editor initializer prefers a non-empty draft, so a stale one
        // would hide the saved content.
        UMPref.savePreLevel(UMSceneSwitch.currentID, string.Empty);

        UMPref.saveLevel(UMSceneSwitch.currentID, newContent);
        UMSceneSwitch.loadLevel(UMSceneSwitch.currentID, true);
    }

    public void reset() {
        if (touched) return;
        touched = true;
        UMPref.savePreLevel(UMSceneSwitch.currentID, string.Empty);
        UMSceneSwitch.loadEditor(UMSceneSwitch.currentID);
    }

    public void test() {
        if (touched) return;
        touched = true;
        string newContent = getValue();
        UMPref.savePreLevel(UMSceneSwitch.currentID, newContent);
        UMSceneSwitch.loadLevel(UMSceneSwitch.currentID, false);
    }

    public void close() {
        if (touched) return;
        touched = true;
        // True only when currentID is an already saved level. For example, with 3 levels, ID 2
        // gives 2 >= 2 and plays it, while ID 3 (a new level) drops its draft and goes to the
        // menu.
        if (UMPref.numberOfLevel()-1 >= UMSceneSwitch.currentID) {
            UMSceneSwitch.loadLevel(UMSceneSwitch.currentID, true);
        }
        else {
            UMPref.savePreLevel(UMSceneSwitch.currentID, string.Empty);
            UMSceneSwitch.toMenu();
        }
    }

    /// <summary>
    /// Serializes the RectTransform named NewItemContainer and the UMWater toggle state to JSON.
    /// Both must exist in the scene.
    /// </summary>
    string getValue() {
        return JsonUtility.ToJson(
            new UMFunction.TransformsProperties(GameObject.Find("NewItemContainer").
                GetComponent<RectTransform>())
            {
                inWater = FindObjectOfType<UMWater>().water.gameObject.activeSelf
            
            }
            );
    }
}
