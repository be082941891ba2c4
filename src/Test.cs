/*
 * Draws a debug view of two line segments every frame. Each segment runs between the positions of
 * two assigned transforms, and the code computes their intersection. Red rays mark the crossing,
 * and the segments are drawn in yellow and green in the Scene view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Test : MonoBehaviour {
    public Transform line1_1;
    public Transform line1_2;

    public Transform line2_1;
    public Transform line2_2;

    void Start() {
    }

    // Update is called once per frame
    void Update() {
        Line2 line1 = new Line2(line1_1.transform.position, line1_2.transform.position);
        Line2 line2 = new Line2(line2_1.transform.position, line2_2.transform.position);
        Vector2 intersec = line1.intersec(line2);
        // A NaN x from Line2.intersec is taken to mean the lines do not cross, so no marker is
        // drawn.
        if(float.IsNaN(intersec.x) == false) {
            Debug.DrawRay(intersec, new Vector2(100, 0),Color.red);
            Debug.DrawRay(intersec, new Vector2(0, 100), Color.red);
        }

        Debug.DrawLine(line1.startPoint, line1.endPoint, Color.yellow);
        Debug.DrawLine(line2.startPoint, line2.endPoint, Color.green);
    }
}
