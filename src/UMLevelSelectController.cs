/*
 * Back button that loads scene 0 through SceneSwitch.loadScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UMLevelSelectController : MonoBehaviour {
	public void backToMenu() {
		SceneSwitch.loadScene(0, -1);
	}
}
