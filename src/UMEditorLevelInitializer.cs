/*
 * Builds the editor scene for UMSceneSwitch.currentID. It prefers the draft content and falls back
 * to the saved content, then recreates the items under this transform. The guide is shown when
 * both are empty. It then makes every 2D body static so nothing moves while editing, and sets the
 * water toggle from the loaded data.
 */
using UnityEngine;
using UnityEngine.UI;

public class UMEditorLevelInitializer : MonoBehaviour {
    public Transform guide;
    void Awake() {
        int levelID = UMSceneSwitch.currentID;
        string content = UMPref.loadLevelPreContent(levelID);
        // A blank or whitespace-only draft counts as no draft.
        if (content == null || content.Trim().Length == 0) {
            content = UMPref.loadLevelContent(levelID);
        }

        
        UMFunction.TransformsProperties transformsProperties = JsonUtility.FromJson<UMFunction.TransformsProperties>(content);

        if (content != null && content.Trim().Length != 0) {
            UMFunction.TransformsPropertiesToTransform(transform, transformsProperties, ItemPane.items);
        }
        else {
            guide.gameObject.SetActive(true);
        }

        // Every top-level child gets an RSRegister, and all bodies under it are made static,
        // whether it was loaded or already in the scene.
        foreach (Transform child in transform) {
            if (child.GetComponent<RSRegister>() == null) {
                child.gameObject.AddComponent<RSRegister>();
            }
            foreach (Rigidbody2D body in child.GetComponentsInChildren<Rigidbody2D>()) {
                body.bodyType = RigidbodyType2D.Static;
            }
        }

        // Water starts off when no properties were parsed.
        FindObjectOfType<UMWater>().setButtonValue((transformsProperties==null?false:transformsProperties.inWater));
    }
}
