/*
 * Marker component with no members; SetObjectOnTop looks for it, removes it and skips its
 * reordering.
 */
using UnityEngine;

public class IgnoreSetObjOnTop : MonoBehaviour {
	
}
