/*
 * First-time break screen whose show replaces the LineCounter child found in Start with a fresh
 * clone and then activates the screen, so Start must have run before show.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Map2_LevelBreakFirstTime : MonoBehaviour {
	M2P2_LineCounterController lineCounter;
	
	// Use this for initialization
	void Start () {
		lineCounter = transform.Find ("LineCounter").GetComponent<M2P2_LineCounterController> ();
	}

	public void show(){
		M2P2_LineCounterController newCounter = UniGOFunc.Instantiate (lineCounter.transform, transform).GetComponent<M2P2_LineCounterController>();
		Destroy (lineCounter.gameObject);
		lineCounter = newCounter;
		gameObject.SetActive (true);
	}
}
