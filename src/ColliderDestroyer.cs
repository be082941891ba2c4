using UnityEngine;

/// <summary>
/// Destroys any object with one of the listed tags that touches this object, after destroyDelay
/// seconds.
/// </summary>
public class ColliderDestroyer : MonoBehaviour {
	public float destroyDelay = 0;
	public string[] destroyableTag;
	// Use this for initialization
	void Start () {
		
	}
	// Detect an object is collide with shape collider of this object
	void OnTriggerEnter2D(Collider2D coll) {
		if (UniversalFunc.isExist (coll.tag, destroyableTag)) {
			Destroy (coll.gameObject, destroyDelay);
		}
	}
	/// <summary>
	/// Uses the tag of the collider that was hit, which may belong to a child and not to the
	/// rigidbody's root object.
	/// </summary>
	void OnCollisionEnter2D(Collision2D coll) {
		if (UniversalFunc.isExist (coll.collider.tag, destroyableTag)) {
			Destroy (coll.collider.gameObject, destroyDelay);
		}
	}
}
