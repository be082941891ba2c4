using UnityEngine;

/// <summary>
/// Opens the item pane on start so the guide begins with it visible.
/// </summary>
public class GuideController : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        var itemPane = FindObjectOfType<ItemPane>();
        itemPane.show();
    }
}
