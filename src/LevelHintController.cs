/*
 * Holds a level's hint drawing and passes it to the hint button. Awake deactivates this object and
 * registers it with the HintButtonController found, including inactive ones, under the Canvas
 * parent. showHint creates the HintPopup resource once under that canvas, points it at this
 * transform and shows it; showHintInGame clones this object once, replaces the copied controller
 * with LevelHintControllerInGame, and passes canvas_2 on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelHintController : MonoBehaviour {
	[System.NonSerialized]
	public Transform canvas_2;
	Transform handPrefab;
	Transform hand;
	Transform lineRendererPrefab;
	LevelHintHandController handController;

	HintPopupController hintPopupPrefab;
	HintPopupController hintPopup;
	Transform hintInGame;
	void Awake()
    {
		gameObject.SetActive(false);
		HintButtonController hintButton = UniGOFunc.getParent (transform, typeof(Canvas)).GetComponentInChildren<HintButtonController>(true);
		hintButton.setHint(this);
    }
	public void showHint(){
		if (hintPopup == null) {
			hintPopupPrefab = Resources.Load ("HintPopup", typeof(HintPopupController)) as HintPopupController;
			HintPopupController created = UniGOFunc.Instantiate (hintPopupPrefab.transform, UniGOFunc.getParent (transform, typeof(Canvas))).GetComponent<HintPopupController>();
			created.hint = transform;
			hintPopup = created;
			hintPopup.transform.localScale = new Vector3(1, 1, 1);
		}
		hintPopup.show ();
	}
	public void hide(){
		if (hintPopup != null) {
			hintPopup.hide ();
		}
	}
	public void showHintInGame(){
		if (hintInGame != null) {
			hintInGame.gameObject.SetActive (true);
		} else {
			hintInGame = UniGOFunc.Instantiate (transform, UniGOFunc.getParent (transform, typeof(Canvas)));
			Destroy (hintInGame.GetComponent<LevelHintController> ());
			LevelHintControllerInGame levelHint = hintInGame.gameObject.AddComponent<LevelHintControllerInGame> ();
			levelHint.canvas_2 = canvas_2;
			// The clone starts inactive while this object is inactive, as Awake leaves it, so
			// another behaviour runs the coroutine; activating a frame later lets the deferred
			// Destroy of the copied controller finish first.
			FindObjectOfType<MonoBehaviour> ().StartCoroutine(startnew());
		}
	}
	IEnumerator startnew(){
		yield return new WaitForSeconds (0);
		hintInGame.gameObject.SetActive (true);
	}
}
