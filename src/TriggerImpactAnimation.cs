using UnityEngine;

public class TriggerImpactAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
			
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Logs every physics step while overlap or contact lasts.
	/// </summary>
	void OnTriggerStay2D(Collider2D collision) {
		Debug.Log ("Trigger stay");
	}

	void OnCollisionStay2D(Collision2D collision) {
		Debug.Log ("Collision stay");
	}
}
