/*
 * Creates the share panel at Start and keeps its own icon hidden until the screen has been
 * captured. Clicking then opens the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UMShareButton : MonoBehaviour {
    public UMShareAsk shareAskPanelPrefab;

    UMShareAsk shareAskpanel;
    Image icon;
    void Start() {
        icon = GetComponent<Image>();
        icon.enabled = false;
        if (shareAskpanel == null) {
            shareAskpanel = UniGOFunc.Instantiate(shareAskPanelPrefab.transform,
                            UniGOFunc.uppderCanvas().transform).GetComponent<UMShareAsk>();
        }
        // Runs on this object, so the capture goes ahead even though the panel deactivates itself
        // in its own Start.
        StartCoroutine(shareAskpanel.applyScreenShoot(screenCaptured));
    }

    void screenCaptured() {
        icon.enabled = true;
    }

    public void buttonClicked() {
        shareAskpanel.show();
    }
}
