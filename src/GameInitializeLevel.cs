/*
 * Chooses the level prefab at scene start. Negative global map or level IDs fall back to the
 * inspector defaults, and both are then clamped into range and written back. An UpdatePrefab
 * component is added with the prefab name before this component removes itself.
 */
using UnityEngine;

public class GameInitializeLevel : MonoBehaviour {
    public int defaultMapID;
    public int defaultLevelID;

	// Use this for initialization
	void Start () {
        if (GameGlobalEnviroment.mapID < 0)
            GameGlobalEnviroment.mapID = defaultMapID;
        if (GameGlobalEnviroment.levelID < 0)
            GameGlobalEnviroment.levelID = defaultLevelID;

        //CHECKOUT

        GameSceneList.MapInformation[] maps = GameSceneList.mapsInformation;
        // Example: mapID 7 with 3 maps becomes 2, and a levelID of 15 in a 10-level map becomes 9.
        int mapID = Mathf.Max(0, Mathf.Min(GameGlobalEnviroment.mapID, maps.Length - 1));
        int levelID = Mathf.Max(0, Mathf.Min(GameGlobalEnviroment.levelID, maps[mapID].numberOfLevel - 1));

        GameGlobalEnviroment.mapID = mapID;
        GameGlobalEnviroment.levelID = levelID;

        //UPDATE

        GameSceneList.MapInformation info = maps[mapID];
        string prefabName = info.getLevelPrefab(levelID);

        // Deactivating first makes the new UpdatePrefab's Awake wait until reactivation, by which
        // time prefabName is set.
        gameObject.SetActive(false);
        gameObject.AddComponent<UpdatePrefab>().prefabName = prefabName;
        gameObject.SetActive(true);
        Destroy(this);
	}


}
