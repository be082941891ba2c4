/*
 * Moves the hint hand and drives its animators. The public startHint removes TransformAction
 * components left from an earlier call, puts the hand on the first point, then either blinks for
 * touchDuration when given one point or moves along all points at dragSpeed with the show flag on.
 * It returns the gesture's length in seconds, and a realtime coroutine clears the animator flag
 * after that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHintHandController : MonoBehaviour {

	Animator touchAnim;
	Animator handAnim;
	string HandShowKey = "show";
	string HandBlinkingKey = "blinking";
	string touchDragKey = "TouchDrag";
	string touchBlinkKey = "TouchBlinking";
	float dragSpeed = 200;
	float touchDuration = 2;
	
	void Start () {
		touchAnim = transform.Find ("Touch").GetComponent<Animator> ();
		handAnim = transform.Find ("Hand").GetComponent<Animator> ();
	}
	public void setTouchAction(Vector2[] points, float duration){
				
	}
	void startHint(Vector2[] points, float duration){
		if (points.Length == 0) {
			return;
		}
		transform.position = new Vector3 (points[0].x, points[0].y, transform.position.z);
		if (points.Length <= 1) {
		} else {
			FuncMoveAction.moveToPoints (GetComponent<RectTransform>(), points, duration);
		}
	}
		public float startHint(Vector2[] points){
			TransformAction[] actions = GetComponents<TransformAction> ();
			foreach (TransformAction action in actions) {
				Destroy(action);
			}
			float duration = 0;
		// Empty input returns 0, so the caller waits only its own delay.
		if (points.Length == 0) {
			return 0;
		}
		transform.position = new Vector3 (points[0].x, points[0].y, transform.position.z);
		if (points.Length <= 1) {
			duration = touchDuration;
			handAnim.SetBool(HandBlinkingKey, true);
			StartCoroutine(animSetValue(handAnim, HandBlinkingKey, false, duration));
		} else {
			float length = FuncMoveAction.magnitude (points);
			// A path 600 units long at dragSpeed 200 takes 3 seconds.
			float timeToMove = length / dragSpeed;
			FuncMoveAction.moveToPoints (GetComponent<RectTransform>(), points, timeToMove);
			duration = timeToMove;
			handAnim.SetBool(HandShowKey,true);
			StartCoroutine(animSetValue(handAnim, HandShowKey, false, duration));
		}
		return duration;
	}
	IEnumerator animSetValue(Animator anim, string key, bool value, float delay){
		yield return new WaitForSecondsRealtime (delay);
		anim.SetBool(key, value);
	}
}
