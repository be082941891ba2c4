using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene changes of the official maps: reload, menu, parent scene and next level.
/// </summary>
public static class SceneSwitch {
    public static void loadScene() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public static void reloadCurrentScene() {
        loadScene();
    }

    public static void loadScene(int sceneIndex, int mapID) {
        GameGlobalEnviroment.mapID = mapID;
        SceneManager.LoadScene(sceneIndex);
    }

    public static void loadParentScene() {
        loadScene(0, GameGlobalEnviroment.mapID);
    }

    public static void loadNextLevel() {
        GameGlobalEnviroment.levelID++;
        loadScene();
    }

    // Both ids are clamped as GameInitializeLevel does.
    public static bool isNextLevelAvailable() {
        GameSceneList.MapInformation[] maps = GameSceneList.mapsInformation;
        int mapID = Mathf.Max(0, Mathf.Min(GameGlobalEnviroment.mapID, maps.Length - 1));
        int levelID = Mathf.Max(0, Mathf.Min(GameGlobalEnviroment.levelID, maps[mapID].numberOfLevel - 1));
        return levelID + 1 < maps[mapID].numberOfLevel;
    }
}
