using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Raises onChange when this rect's dimensions change.
/// </summary>
public class ContentDimensionChangeCallBack : MonoBehaviour {
    public UnityEvent onChange = new UnityEvent();

    void OnRectTransformDimensionsChange() {
        onChange.Invoke();
    }
}
