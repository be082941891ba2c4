/*
 * Share prompt panel. Awake allocates a screen-sized RGB texture and Start hides the panel.
 * applyScreenShoot waits for the end of the frame, copies the screen into the texture, shows it as
 * a sprite, then calls Map1EditorInitializeLevel and onFinish. shareClicked hides the panel,
 * passes the texture to GlobalFunction and asks NativeShare to share
 * GlobalFunction.screenShotPath.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UMShareAsk : MonoBehaviour {
    Texture2D tex;
    void Awake() {
        int width = Screen.width;
        int height = Screen.height;
        // The size is read once here; the capture reads the same area later.
        tex = new Texture2D(width, height, TextureFormat.RGB24, false);
    }

    void Start() {
        gameObject.SetActive(false);
    }

    public void shareClicked() {
        gameObject.SetActive(false);
        GlobalFunction.clickedShareOnMap1Editor(tex);
        var nativeShare = FindObjectOfType<NativeShare>();
        if (nativeShare != null) {
            nativeShare.callActionShare(GlobalFunction.screenShotPath, string.Empty);
        }
    }

    public void show() {
        // Moving to the last sibling draws the panel above the other canvas children.
        transform.SetAsLastSibling();
        gameObject.SetActive(true);
    }

    public IEnumerator applyScreenShoot(Action onFinish) {
        // ReadPixels is done only after rendering completes, so the copy holds the finished frame.
        yield return new WaitForEndOfFrame();
        int width = Screen.width;
        int height = Screen.height;
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        tex.Apply();
        tex.wrapMode = TextureWrapMode.Clamp;

        var img = transform.Find("Board/Image/Image").GetComponent<Image>();
        // For example, 1920 / 1080 gives about 1.78, so the preview keeps the screen's shape.
        img.GetComponent<AspectRatioFitter>().aspectRatio = (float)tex.width / tex.height;
        img.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));

        GlobalFunction.Map1EditorInitializeLevel();
        onFinish();
    }
}
