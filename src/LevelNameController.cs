/*
 * Writes the current level number, 1-based, into its first child Text, clamping map and level IDs
 * the same way GameInitializeLevel does.
 */
using UnityEngine.UI;
using UnityEngine;

public class LevelNameController : MonoBehaviour {

    private Text text;

	void Start () {
        text = transform.GetChild(0).GetComponent<Text>();
        GameSceneList.MapInformation[] infors = GameSceneList.mapsInformation;
        // The map ID is clamped before indexing. The level shown is the clamped level ID plus one,
        // so levelID 12 in a 10-level map shows 10.
        GameSceneList.MapInformation currentInfor = infors[Mathf.Min(Mathf.Max(GameGlobalEnviroment.mapID, 0), infors.Length - 1)];

        //Update there
        text.text = "" +
            (Mathf.Min(Mathf.Max(GameGlobalEnviroment.levelID, 0), currentInfor.numberOfLevel - 1) + 1);
	}
}
