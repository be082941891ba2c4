/*
 * Coin pickup that any object tagged with one of hunterTags collects by colliding with it or
 * entering its trigger. Awake builds a key from the hierarchy path plus sibling index and destroys
 * the coin at once if GamePref already marks that key inactive, so an already collected coin is
 * removed at load. On the first hit, beAte plays the sound, shrinks the coin, disables its
 * colliders, moves it to the CoinManager icon, credits GamePref and the CoinController, marks the
 * key, and destroys the coin 0.6 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinElementInterface : MonoBehaviour {

	public string[] hunterTags;
	CoinController coinController;
	public int coinValue = 10;
	public float scaleTo = 1;
	RectTransform coinIconTransform;
	AudioSource audioSource;
	bool eated = false;
	string coinPath;
	void Awake()
    {
		coinPath = UniGOFunc.getPath(gameObject.transform) + "_" + gameObject.transform.GetSiblingIndex().ToString();
		if (GamePref.isUnActiveObject(coinPath)) {
			Destroy (gameObject);		
		}
    }
    // Use this for initialization
    protected void Start () {
		coinController = GameObject.Find ("CoinManager").GetComponent<CoinController>();
		coinIconTransform = coinController.transform.GetChild (0).GetChild (0).GetComponent<RectTransform> ();
		audioSource = this.GetComponent<AudioSource> ();
	}
	protected void beAte() {
		// eated stops a second count when the collision and trigger callbacks, or several
		// colliders, fire for the same coin.
		if (eated) {
			return;
		}
		eated = true;
		audioSource.Stop();
		audioSource.Play ();
		iTween.ScaleTo (this.gameObject, iTween.Hash ("x", scaleTo, "y", scaleTo, "easeType", "linear", "time", 0.6f));
		Collider2D[] cols = GetComponents<Collider2D> ();
		foreach (Collider2D col in cols) { 
			col.enabled = false;
		}
		// The 0.6 s move matches the scale tween, the counter update and the destroy delay, so all
		// finish together.
		gameObject.AddComponent<ActionMoveTo2D> ().init(coinIconTransform.position, 0.6f, coinIconTransform.pivot);
		GamePref.addCoin (coinValue);
		GamePref.setUnActiveObject (coinPath);
		coinController.addCoin (coinValue, 0.6f);
		StartCoroutine (plusCoin(0.6f));
	}
	IEnumerator plusCoin(float waitTime){
		yield return new WaitForSeconds (waitTime);
		Destroy (this.gameObject);
	}
	protected void OnCollisionEnter2D(Collision2D collision) {

		if (UniversalFunc.isExist (collision.transform.tag, hunterTags)) {
			beAte ();
		}
	}
	protected void OnTriggerEnter2D(Collider2D other) {
		if (UniversalFunc.isExist (other.transform.tag, hunterTags)) {
			beAte ();
		}
	}
}
