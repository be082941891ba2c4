/*
 * Plays the in-game hint as a looping hand demonstration. Start moves the object under the Canvas
 * parent as its last child, keeps only children whose names contain line, hand or button, and
 * replaces each kept child that has an EdgeCollider2D with a LineRenderer from the
 * HintLineRenderer resource holding the same points. It then creates the HintHand under canvas_2,
 * and NextTouch steps through the kept children, asking the hand to drag along a line's world
 * points or tap one position, then waits the returned duration plus a pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHintControllerInGame : MonoBehaviour {
	[System.NonSerialized]
	public Transform canvas_2;

	Transform[] childs;
	Transform handPrefab;
	Transform hand;
	Transform lineRendererPrefab;
	LevelHintHandController handController;

	int currentID;
	float moveOutTouchSpeed = 300;
	float moveInTouchSpeed = 200;
	float actionDelayTime = 3;
	float sessionDelayTime = 5;

	void Awake()
    {
    }
	// Use this for initialization
	void Start () {
		transform.SetParent(UniGOFunc.getParent(transform, typeof(Canvas)));
		transform.SetAsLastSibling();
		handPrefab = Resources.Load ("HintHand", typeof(Transform)) as Transform;
		lineRendererPrefab = Resources.Load ("HintLineRenderer", typeof(Transform)) as Transform;
		List<Transform> childsList = new List<Transform> ();
		for (int i = 0; i < transform.childCount;i++){
			// The match ignores case, so "Line1" and "HandTap" qualify; other children are left
			// out of the sequence.
			if (transform.GetChild (i).name.ToLower ().Contains ("line") ||
				transform.GetChild (i).name.ToLower ().Contains ("hand") ||
				transform.GetChild (i).name.ToLower ().Contains ("button")) {
				childsList.Add (transform.GetChild (i));
			}
		}

		childs = childsList.ToArray ();
		for (int i = 0; i < childs.Length; i++) {
			EdgeCollider2D col = childs[i].GetComponent<EdgeCollider2D> (); 
			if (col != null) {
				Transform createdLineRenderer = UniGOFunc.Instantiate(lineRendererPrefab, transform);
				createdLineRenderer.GetComponent<RectTransform>().anchorMax = childs [i].GetComponent<RectTransform> ().anchorMax;
				createdLineRenderer.GetComponent<RectTransform>().anchorMin = childs [i].GetComponent<RectTransform> ().anchorMin;
				createdLineRenderer.GetComponent<RectTransform>().pivot = childs [i].GetComponent<RectTransform> ().pivot;
				createdLineRenderer.position = new Vector3(childs [i].position.x, childs [i].position.y,transform.position.z-20);
				LineRenderer line = createdLineRenderer.GetComponent<LineRenderer> ();
				createdLineRenderer.SetSiblingIndex(childs[i].GetSiblingIndex());
				line.positionCount = col.pointCount;
				for (int j = 0; j < line.positionCount;j++){
					line.SetPosition(j,col.points[j]);
				}
				// The source child is destroyed and its slot in childs now holds the renderer, so
				// NextTouch finds a LineRenderer there.
				Destroy (col.gameObject);
				childs[i] = createdLineRenderer;
				createdLineRenderer.localScale = new Vector3(1,1,1);
			}
		}
		hand = UniGOFunc.Instantiate(handPrefab,
			 new Vector3(0, 0, canvas_2.transform.position.z),handPrefab.rotation, canvas_2);
		// Sibling index 0 puts the hand first among canvas_2's children.
		hand.SetSiblingIndex (0);
		handController = hand.GetComponent<LevelHintHandController> ();
		StartCoroutine (NextTouch (0));
	}
	IEnumerator NextTouch(float time){
		yield return new WaitForSecondsRealtime (time);
		// Expects at least one kept child; currentID indexes childs directly.
		LineRenderer lineRenderer = childs [currentID].GetComponent<LineRenderer>();
		float duration = handController.startHint (lineRenderer == null ? new Vector2[]{childs[currentID].position} :getPoints (lineRenderer));
		currentID++;
		// With three children, the first two touches are followed by 3 s and the third by 5 s
		// before the loop restarts at index 0; realtime waits ignore timeScale.
		float delay = actionDelayTime;
		if (currentID >= childs.Length) {
			currentID = 0;
			delay = sessionDelayTime;
		}
		StartCoroutine (NextTouch (duration + delay));
	}
	Vector2[] getPoints(LineRenderer lineRenderer){
		Vector2[] points = new Vector2[lineRenderer.positionCount];
		for (int i = 0; i < points.Length; i++) {
			// Treats positions as local to the renderer and converts them to world points for the
			// hand.
			points [i] = lineRenderer.transform.TransformPoint (lineRenderer.GetPosition (i));
		}
		return points;
	}
}
