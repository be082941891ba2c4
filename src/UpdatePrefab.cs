using UnityEngine;

/// <summary>
/// Puts the Resources prefab named prefabName under this object on Awake, then removes itself.
/// </summary>
public class UpdatePrefab : MonoBehaviour {
    public string prefabName;

    void Awake() {
        Instantiate(Resources.Load(prefabName, typeof(Transform)) as Transform, transform);
        Destroy(this);
    }
}
