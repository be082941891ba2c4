using UnityEngine;

/// <summary>
/// Marks an item placed in the editor.
/// </summary>
public class RSRegister : MonoBehaviour {
}
