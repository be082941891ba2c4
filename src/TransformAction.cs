using UnityEngine;

/// <summary>
/// Base of transform actions such as ActionMoveTo2D; holds delay, initialized and running.
/// </summary>
public class TransformAction : MonoBehaviour
{
    protected float delay;
    protected bool initialized;
    public bool running = true;
}
