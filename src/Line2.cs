/*
 * Finds where two segments cross by solving for each segment's position with 2D cross products,
 * and returns NaN coordinates when they are parallel or do not meet.
 */
using UnityEngine;

/// <summary>
/// Segment between two points; intersec gives the crossing with another, or NaN where none.
/// </summary>
public class Line2 {
    public Vector2 startPoint;
    public Vector2 endPoint;

    public Line2(Vector2 startPoint, Vector2 endPoint) {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
    }

    public Vector2 intersec(Line2 other) {
        Vector2 r = endPoint - startPoint;
        Vector2 s = other.endPoint - other.startPoint;
        float cross = r.x * s.y - r.y * s.x;
        // Parallel or collinear segments, including overlapping or zero-length ones, have zero
        // cross and get NaN.
        if (cross == 0) return new Vector2(float.NaN, float.NaN);
        Vector2 d = other.startPoint - startPoint;
        float t = (d.x * s.y - d.y * s.x) / cross;
        float u = (d.x * r.y - d.y * r.x) / cross;
        // t and u are fractions along each segment. For example, (0,0)-(2,0) against (1,-1)-(1,1)
        // gives t = u = 0.5, so the crossing is (1,0).
        if (t < 0 || t > 1 || u < 0 || u > 1) return new Vector2(float.NaN, float.NaN);
        return startPoint + r * t;
    }
}
