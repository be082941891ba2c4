using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The play area: each pointer stroke becomes a line object with a collider and a body.
/// </summary>
public class LinePhysics2D : MonoBehaviour {
    public int lineCount;
    List<Vector2> points = new List<Vector2>();
    bool drawing;

    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            drawing = true;
            points.Clear();
        }
        if (!drawing) return;
        Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Only movement adds a point, so a click without movement draws nothing.
        if (points.Count == 0 || points[points.Count - 1] != point) {
            points.Add(point);
        }
        if (Input.GetMouseButtonUp(0)) {
            drawing = false;
            if (points.Count >= 2) {
                createLine(points.ToArray());
            }
        }
    }

    void createLine(Vector2[] worldPoints) {
        GameObject line = new GameObject("Line");
        line.transform.SetParent(transform);
        Vector2[] localPoints = FuncMoveAction.InverseTransformPoint(line.transform, worldPoints);
        line.AddComponent<EdgeCollider2D>().points = localPoints;
        LineRenderer lineRenderer = line.AddComponent<LineRenderer>();
        lineRenderer.useWorldSpace = false;
        lineRenderer.positionCount = localPoints.Length;
        for (int i = 0; i < localPoints.Length; i++) {
            lineRenderer.SetPosition(i, localPoints[i]);
        }
        line.AddComponent<Rigidbody2D>();
        lineCount++;
    }
}
