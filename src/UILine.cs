using System;
using UnityEngine;

/// <summary>
/// A line in UI space, held as its points.
/// </summary>
public class UILine : MonoBehaviour {
    public Vector2[] Points = new Vector2[0];

    public int numPositions {
        get { return Points.Length; }
        set { Array.Resize(ref Points, value); }
    }

    public void SetPosition(int index, Vector2 position) {
        Points[index] = position;
    }
}
