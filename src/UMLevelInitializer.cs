using UnityEngine;

/// <summary>
/// Loads the saved level, or the editor's draft when useOffical is false, into this object.
/// </summary>
public class UMLevelInitializer : MonoBehaviour {
    public static bool useOffical = true;
    public Transform water;

    void Awake() {
        int levelID = UMSceneSwitch.currentID;
        string content = useOffical ? UMPref.loadLevelContent(levelID) : UMPref.loadLevelPreContent(levelID);
        UMFunction.TransformsProperties properties = JsonUtility.FromJson<UMFunction.TransformsProperties>(content);
        if (properties != null) {
            UMFunction.TransformsPropertiesToTransform(transform, properties, ItemPane.items);
            water.gameObject.SetActive(properties.inWater);
        }
    }
}
