/*
 * Popup that draws a scaled-down copy of a level's hint inside its Background/Content area. Start
 * walks the children of the hint transform: UILine children are cloned into the content,
 * EdgeCollider2D children become new UILines made from the HintPopupLine resource, and each child
 * widens one world-space box. The content is then scaled to fit the world-space canvas and shifted
 * by the box centre, and the panel starts collapsed until show plays the "show" animation. Line is
 * a small two-point segment with a move and a copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HintPopupController : MonoBehaviour {
	RectTransform content;
	Transform panel;
	public Transform hint;
	UILine line;
	UILine[] lines;
	Animation anim;
	void Awake(){
		panel = transform.Find ("Background");
		content = transform.Find ("Background/Content").GetComponent<RectTransform> ();
		anim = GetComponent<Animation> ();
	}
	// Use this for initialization
	void Start () {
		line = Resources.Load ("HintPopupLine", typeof(UILine)) as UILine;
		RectTransform canvasScaler = FindObjectOfType<CanvasWorldSpaceScaler> ().GetComponent<RectTransform> ();
		// NaN marks an empty box: the first qualifying child replaces it and later ones only widen
		// it; if no child qualifies it stays NaN, and so do the centre and the content position.
		Vector2 leftBot = new Vector2 (float.NaN, float.NaN);
		Vector2 rightTop = new Vector2 (float.NaN, float.NaN);
		// Fits by the tighter axis: content 400x300 against a canvas 800x400 gives min(0.5, 0.75)
		// = 0.5, keeping the drawing's proportions.
		float scale = Mathf.Min (content.rect.width / canvasScaler.rect.width, content.rect.height / canvasScaler.rect.height);
		for (int i = 0; i < hint.childCount; i++) {
			UILine line = hint.GetChild (i).GetComponent<UILine> ();
			if (line != null) {
				
				// With false as the last argument the copy keeps its local position, rotation and
				// scale under content rather than its old world placement.
				UILine copy = Instantiate<UILine> (line, content, false);
				Bounds rangeInUI = UILineRect (copy);
				// The bounds are in the line's local space; TransformPoint turns the corners into
				// world space so every child adds to the same box.
				Vector2 min = copy.transform.TransformPoint (rangeInUI.min);
				Vector2 max = copy.transform.TransformPoint (rangeInUI.max);
				if (float.IsNaN (leftBot.x)) {
					leftBot = new Vector2 (min.x, min.y);
					rightTop = new Vector2 (max.x, max.y);
				} else {
					if (min.x < leftBot.x) {
						leftBot.x = min.x;
					}
					if (min.y < leftBot.y) {
						leftBot.y = min.y;
					}
					if (max.x > rightTop.x) {
						rightTop.x = max.x;
					}
					if (max.y > rightTop.y) {
						rightTop.y = max.y;
					}
				}
			} else {
				
				EdgeCollider2D edgeCollider = hint.GetChild (i).GetComponent<EdgeCollider2D> ();
				if (edgeCollider == null) {
					continue;
				}
				UILine createdLine = edgeColliderToLineRenerer (edgeCollider, line, content);
				createdLine.transform.localPosition = new Vector3(createdLine.transform.localPosition.x,
				 createdLine.transform.localPosition.y,
				 - 20);
				// The box is taken from the source collider in its own transform, not from the
				// created line.
				Bounds rangeInCollider = edgeColliderRect (edgeCollider);
				
				Vector2 min = edgeCollider.transform.TransformPoint (rangeInCollider.min);
				Vector2 max = edgeCollider.transform.TransformPoint (rangeInCollider.max);
				if (float.IsNaN (leftBot.x)) {
					leftBot = new Vector2 (min.x, min.y);
					rightTop = new Vector2 (max.x, max.y);
				} else {
					if (min.x < leftBot.x) {
						leftBot.x = min.x;
					}
					if (min.y < leftBot.y) {
						leftBot.y = min.y;
					}
					if (max.x > rightTop.x) {
						rightTop.x = max.x;
					}
					if (max.y > rightTop.y) {
						rightTop.y = max.y;
					}
				}

			}

		}
		
		content.localScale = new Vector3 (scale, scale, 1);
		Vector3 center = (leftBot+rightTop)/2;
		// Shifts content by the scaled centre: a centre of (100, 50) at scale 0.5 moves content by
		// (-50, -25).
		content.position -= center*scale ;
		panel.localScale = new Vector3(0, 0, 0);
	}
	/// <summary>
	/// Axis-aligned box of the collider's local points: (0,0), (4,1) and (2,-3) give centre (2,-1)
	/// and size (4,4); with no points the result is NaN.
	/// </summary>
	Bounds edgeColliderRect(EdgeCollider2D edgeCollider){
		Vector2 leftBot = new Vector2 (float.NaN, float.NaN);
		Vector2 rightTop = new Vector2 (float.NaN, float.NaN);
		foreach (Vector2 point in edgeCollider.points) {
			if (float.IsNaN (leftBot.x)) {
				leftBot = new Vector2 (point.x, point.y);
				rightTop = new Vector2 (point.x, point.y);
			} else {
				if (point.x < leftBot.x) {
					leftBot.x = point.x;
				}
				if (point.y < leftBot.y) {
					leftBot.y = point.y;
				}
				if (point.x > rightTop.x) {
					rightTop.x = point.x;
				}
				if (point.y > rightTop.y) {
					rightTop.y = point.y;
				}
			}

		}
		return new Bounds ((leftBot+rightTop)/2,rightTop-leftBot);
	}
	/// <summary>
	/// Same box as edgeColliderRect, built from the UILine's Points.
	/// </summary>
	Bounds UILineRect(UILine line){
		Vector2 leftBot = new Vector2 (float.NaN, float.NaN);
		Vector2 rightTop = new Vector2 (float.NaN, float.NaN);
		foreach (Vector2 point in line.Points) {
			if (float.IsNaN (leftBot.x)) {
				leftBot = new Vector2 (point.x, point.y);
				rightTop = new Vector2 (point.x, point.y);
			} else {
				if (point.x < leftBot.x) {
					leftBot.x = point.x;
				}
				if (point.y < leftBot.y) {
					leftBot.y = point.y;
				}
				if (point.x > rightTop.x) {
					rightTop.x = point.x;
				}
				if (point.y > rightTop.y) {
					rightTop.y = point.y;
				}
			}

		}
		return new Bounds ((leftBot+rightTop)/2,rightTop-leftBot);
	}
	public void show(){
		gameObject.SetActive (true);
		// The object is activated before the coroutine starts, because an inactive object cannot
		// start coroutines.
		StartCoroutine(show(0));
	}
	IEnumerator show(float delay){
		yield return new WaitForSeconds (delay);
		// Rewinds the clip so a repeated show plays from the start.
		anim ["show"].normalizedTime = 0;
		StartCoroutine (AnimationPlay.Play (anim, "show", false));
	}
	public void hide(){
		gameObject.SetActive (false);
		panel.localScale = new Vector3(0, 0, 0);
	}
	UILine edgeColliderToLineRenerer(EdgeCollider2D edgeCollider, UILine linePrefab, RectTransform parent){
		// Clones the HintPopupLine prefab held in the line field, which Start loads before it
		// calls this method.
		UILine created = UniGOFunc.Instantiate (line.transform, parent).GetComponent<UILine>();
		created.numPositions = edgeCollider.pointCount;
		for (int i = 0; i < created.numPositions; i++) {
			created.SetPosition (i, edgeCollider.points [i]);
		}
		// Copies the collider's world scale and x/y position but takes z from the parent, so the
		// line lies in the content's plane.
		created.transform.localScale = new Vector3(edgeCollider.transform.lossyScale.x, edgeCollider.transform.lossyScale.y, 1);
		created.transform.position = new Vector3 (edgeCollider.transform.position.x, edgeCollider.transform.position.y, parent.position.z);
		return created;
	}
	public void share(){
		hide();
		// Without a NativeShare in the scene nothing is shared, but clickedShareOnGamePlay still
		// runs.
		NativeShare nativeShare = FindObjectOfType<NativeShare> ();
		if (nativeShare != null) {
			nativeShare.ShareScreenshotWithText ("Brain it on Physics Boxs ! Please help me pass this level...");
		}
		GlobalFunction.clickedShareOnGamePlay ();
	}
}

public class Line {
	public Vector2 p1, p2;

	public Line(Vector2 p1, Vector2 p2) {
		this.p1 = p1;
		this.p2 = p2;
	}

	public void moveBy(Vector2 moveby) {
		p1 += moveby;
		p2 += moveby;
	}

	public Line cpy() {
		return new Line (new Vector2 (p1.x, p1.y),
			new Vector2 (p2.x, p2.y));
	}
}
