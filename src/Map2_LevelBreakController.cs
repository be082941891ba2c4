/*
 * Break screen between turns whose Reset and Continue buttons raise the matching UnityEvents for
 * other code to handle. Awake finds the buttons, the LineCounter and Continue's Buy child;
 * updateUI hides Buy. show activates the screen and swaps the LineCounter for a fresh clone.
 * addAvailableLine charges turnCost per line, so 2 lines cost 200 coins; when affordable it
 * updates GamePref, the coin display and the counter and returns true, otherwise it shakes the
 * coin display and returns false.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Map2_LevelBreakController : MonoBehaviour {
	Button resetButton;
	Button continueButton;
	M2P2_LineCounterController lineCounter;
	public CoinController coinController;

	public UnityEvent onResetButtonClick = new UnityEvent();
	public UnityEvent onContinueButtonClick = new UnityEvent();
	Transform buy;
	int turnCost = 100;
	void Awake(){
		resetButton = transform.Find ("Board/Reset").GetComponent<Button> ();
		continueButton = transform.Find ("Board/Continue").GetComponent<Button> ();
		lineCounter = transform.Find ("LineCounter").GetComponent<M2P2_LineCounterController> ();
		resetButton.onClick.AddListener (resetButtonClick);
		continueButton.onClick.AddListener (continueButtonClick);
		buy = continueButton.transform.Find ("Buy");
	}
	// Use this for initialization
	void Start () {
		updateUI ();
	}
	public void updateUI(){
		buy.gameObject.SetActive (false);
	}
	public void resetButtonClick(){
		onResetButtonClick.Invoke ();
	}
	public void continueButtonClick(){
		onContinueButtonClick.Invoke ();
		updateUI ();
	}
	public void show(){
		gameObject.SetActive (true);
		updateUI ();
		M2P2_LineCounterController newCounter = UniGOFunc.Instantiate (lineCounter.transform, transform).GetComponent<M2P2_LineCounterController>();
		Destroy (lineCounter.gameObject);
		lineCounter = newCounter;
	}
	public bool addAvailableLine(int number){
		int price = number * turnCost;
		// Exactly enough coins is accepted: 200 coins buy 2 lines.
		if (GamePref.getCoin () >= price) {
			GamePref.addCoin (-price);
			coinController.addCoin (-price);
			M2P2_LineCounterController.addAvailableLine (number);
			lineCounter.updateContent ();
			updateUI ();
			return true;
		} else {			
			iTween.ShakePosition(coinController.gameObject, new Vector3(7,7,0),0.5f);
			return false;
		}
	}
}
