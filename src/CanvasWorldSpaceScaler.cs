using UnityEngine;

/// <summary>
/// Sizes the world-space canvas to the main camera's view.
/// </summary>
public class CanvasWorldSpaceScaler : MonoBehaviour {
    void Start() {
        Camera cam = Camera.main;
        float height = cam.orthographicSize * 2;
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, height * cam.aspect / transform.localScale.x);
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height / transform.localScale.y);
    }
}
