using UnityEngine;

/// <summary>
/// Only holds a public running flag.
/// </summary>
public class ActionTransform : MonoBehaviour
{
    public bool running = true;
}
