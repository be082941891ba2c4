/*
 * Scene routing for user-made levels. currentID carries the selected level between scenes. Each
 * route adds a loading overlay, switches ads, and loads a scene by name. loadLevel records the
 * level as last played and passes the official/test flag to UMLevelInitializer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public static class UMSceneSwitch {
    public static int currentID;

    public static void toMenu() {
        // Setting both to -1 makes UsermadeButtonController remove buttons tied to a specific map.
        GameGlobalEnviroment.mapID = -1;
        GameGlobalEnviroment.levelID = -1;
        addLoadingText();
        GlobalFunction.showAds(true);
        SceneManager.LoadScene("UMLevelSelect");
    }

    public static void loadLevel(int levelID, bool useOffical) {
        GlobalFunction.showAds(false);
        currentID = levelID;
        UMPref.setLastPlayLevel(currentID);
        UMLevelInitializer.useOffical = useOffical;
        addLoadingText();
        SceneManager.LoadScene("UMSimulation");
    }

    public static void nextLevel() {
        loadLevel(currentID + 1, true);
    }

    public static void loadEditor(int levelID) {
        currentID = levelID;
        // Records the level count rather than levelID, so the level panel later centres on the
        // plus button.
        UMPref.setLastPlayLevel(UMPref.numberOfLevel());
        addLoadingText();
        GlobalFunction.showAds(false);
        SceneManager.LoadScene("UMEditor");
    }

    public static void addLoadingText() {
        // The "Loading" prefab from Resources is placed on the upper canvas so it covers the scene
        // while it loads.
        Transform loadingPrefab = Resources.Load("Loading", typeof(Transform)) as Transform;
        Canvas canvas = UniGOFunc.uppderCanvas();
        UniGOFunc.Instantiate(loadingPrefab, canvas.transform);
    }
}
