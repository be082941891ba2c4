/*
 * Builds multi-point paths by adding one ActionMoveTo2D per segment to the same GameObject. Each
 * one gets a delay equal to the total duration of the segments before it, so the segments run one
 * after another rather than at once. It also has helpers to join point arrays, convert them
 * between local and world space, and measure a path's total length, which moveToPoints uses to
 * share out its duration.
 */
using UnityEngine;

public static class FuncMoveAction
{
    /// <summary>
    /// toa do local space
    /// </summary>
    public static void moveToPoints_bySpeed(Transform transform, Vector2[] points, float speed)
    {
        // The first segment starts from the current position, and every point in the array is a
        // target. For example, from (0,0) through (3,4) and (3,10) at speed 5, the durations are 1
        // and 1.2 and the delays are 0 and 1. Each point is passed to ActionMoveTo2D, which writes
        // it to transform.position.
        Vector2 oldPoint = transform.position;
        float delay = 0;
        for (int i = 0; i < points.Length; i++)
        {
            Vector2 point = points[i];
            float distance = (point - oldPoint).magnitude;
            oldPoint = point;
            float duration = distance / speed;
            transform.gameObject.AddComponent<ActionMoveTo2D>().init(point, duration, new Vector2(0.5f, 0.5f), delay);
            delay += duration;
        }


    }
    /// <summary>
    /// toa do local space
    /// </summary>
    /// <param name="duration">th.gian di cho tung doan</param>
    /// <param name="_delay">time delay truoc khi di</param>
    public static void moveToPoints(Transform transform, Vector2[] points, float duration, float _delay = 0)
    {
        // points[0] is only the start of the path and is never a target. The total duration is
        // split in proportion to segment length. For example, with (0,0), (3,4), (3,10) and
        // duration 2.2, the total length is 11, so the segments take 1.0 and 1.2.
        float remainDelay = _delay;
        float distanceAll = magnitude(points);
        for (int i = 1; i < points.Length; i++)
        {
            Vector2 point = points[i];
            float distanceBetweenPoint = (points[i] - points[i - 1]).magnitude;
            float segmentDuration = distanceBetweenPoint / distanceAll * duration;
            transform.gameObject.AddComponent<ActionMoveTo2D>().init(point, segmentDuration, new Vector2(0.5f, 0.5f), remainDelay);
            remainDelay += segmentDuration;
        }


    }

    public static Vector2[] addToArray(Vector2[] vector1, Vector2[] vector2)
    {
        // Returns a new array with vector1's points first and then vector2's. Neither input is
        // changed.
        Vector2[] results = new Vector2[vector1.Length + vector2.Length];
        for (int i = 0; i < vector1.Length; i++)
        {
            results[i] = new Vector2(vector1[i].x, vector1[i].y);
        }
        for (int i = 0; i < vector2.Length; i++)
        {
            results[vector1.Length + i] = vector2[i];
        }
        return results;
    }



    /// <summary>
    /// tra ve toa do scene 
    /// </summary>
    public static Vector2[] transformPoint(Transform transform, Vector2[] points)
    {
        // Maps each local point through the transform to world space and drops z.
        Vector2[] worldPoints = new Vector2[points.Length];
        for (int j = 0; j < worldPoints.Length; j++)
        {
            Vector3 vector3 = transform.TransformPoint(points[j]);
            worldPoints[j] = new Vector2(vector3.x, vector3.y);
        }
        return worldPoints;
    }
    /// <summary>
    /// tra ve toa do local
    /// </summary>
    public static Vector2[] InverseTransformPoint(Transform transform, Vector2[] points)
    {
        // Maps each world point into the transform's local space and drops z.
        Vector2[] localPoints = new Vector2[points.Length];
        for (int j = 0; j < localPoints.Length; j++)
        {
            Vector3 vector3 = transform.InverseTransformPoint(points[j]);
            localPoints[j] = new Vector2(vector3.x, vector3.y);
        }
        return localPoints;
    }

    public static float magnitude(Vector2[] points)
    { 
        // Sums the segment lengths of the polyline. It returns 0 when there are fewer than two
        // points.
        float magnitude = 0;
        for (int i = 1; i < points.Length; i++)
        {
            magnitude += (points[i] - points[i - 1]).magnitude;
        }
        return magnitude;
    }

 
}
