/*
 * Button handler that shows an interstitial ad and reloads the scene through SceneSwitch.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {

	public void reset () {
        GlobalFunction.showIntersitialAds();
        SceneSwitch.loadScene();
    }
}
