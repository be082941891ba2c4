using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many lines the player may still draw.
/// </summary>
public class M2P2_LineCounterController : MonoBehaviour {
    static int availableLine;

    public static void addAvailableLine(int number) {
        availableLine += number;
    }

    public void updateContent() {
        GetComponentInChildren<Text>().text = availableLine.ToString();
    }
}
