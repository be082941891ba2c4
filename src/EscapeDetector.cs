/*
 * Raises onEscape once for each press of the Escape key, checked every frame.
 */
using UnityEngine;
using UnityEngine.Events;

public class EscapeDetector : MonoBehaviour {

    public UnityEvent onEscape = new UnityEvent();

	void Start () {
		
	}
	
	void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            onEscape.Invoke();
        }
	}
}
