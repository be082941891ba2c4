// Stand-in for the NativeShare plug-in: instead of opening the device's share sheet, it writes what the sheet would receive to the log.
using UnityEngine;

/// <summary>Shares a file or the screen capture with a text.</summary>
public class NativeShare : MonoBehaviour
{
    public void ShareScreenshotWithText(string text) =>
        Debug.Log("NativeShare: screenshot attached, text=" + text);

    public void callActionShare(string path, string text) =>
        Debug.Log("NativeShare: file=" + path + " text=" + text);
}
