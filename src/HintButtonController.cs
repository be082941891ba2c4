/*
 * Hint button that shows or sells a level hint. LevelHintController registers itself through
 * setHint, which activates the button; Awake hides the button while no hint is set and keeps its
 * Image off until the Start coroutine runs. Below the map's preOpenLevel the hint plays in the
 * game at once and the button destroys itself; otherwise a Locked marker shows until GamePref
 * records the hint as opened. A click shows an opened hint, buys it with coins, or shakes the coin
 * display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HintButtonController : MonoBehaviour {
	public Transform canvas_2;
	[System.NonSerialized]
	LevelHintController hint;
	public CoinController coinController;
	public int hintCost = 100;
	Image image;
	void Awake()
    {
		Button btn = GetComponent<Button>();
       btn.onClick.AddListener(() => { buttonClick(); });
		image = GetComponent<Image> ();
		image.enabled = false;
		 if (hint == null) {
			 gameObject.SetActive (false);
		 }
    }
	// Use this for initialization
	void Start () {
		StartCoroutine (showHintButton(0f));
	}
	IEnumerator showHintButton(float time){
		yield return new WaitForSeconds (time);
		image.enabled = true;
		// Negative IDs skip both branches, so the button stays visible with no lock.
		if (GameGlobalEnviroment.levelID >= 0 && GameGlobalEnviroment.mapID >= 0) {
			if (GameGlobalEnviroment.levelID < GameSceneList.mapsInformation[GameGlobalEnviroment.mapID].preOpenLevel) {
				enableHint (true);
			} else {
				bool isOpened = GamePref.isHintOpened (GameGlobalEnviroment.mapID, GameGlobalEnviroment.levelID);
				if (!isOpened) {
					transform.Find("Locked").gameObject.SetActive(true);
				}
			}
		}
	}
    public void buttonClick()
    {
		bool isOpened = GamePref.isHintOpened(GameGlobalEnviroment.mapID,GameGlobalEnviroment.levelID);
		if (isOpened){
			enableHint();
		}else if (GamePref.getCoin()>hintCost){
			GamePref.addCoin(-hintCost);
			GamePref.setHintOpened(GameGlobalEnviroment.mapID,GameGlobalEnviroment.levelID);
			// Adding 0 refreshes the coin display after GamePref was charged directly.
			coinController.addCoin(0);
			enableHint();
			transform.Find("Locked").gameObject.SetActive(false);
		}else{
			iTween.ShakePosition(coinController.gameObject, new Vector2(5f,5f), 0.66f);
		}
    }
	void enableHint(bool inGame = false){
		if (hint == null) {
			return;
		}
		hint.canvas_2 = canvas_2;
		if (!inGame) {
			hint.showHint ();
		}
		else{
			hint.showHintInGame() ;
			Destroy (gameObject);
		}
	}
	public void setHint(LevelHintController hint){
		if (this.hint != null) {
			return;
		}
		this.hint = hint;
		gameObject.SetActive (true);
	}
}
