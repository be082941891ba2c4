using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from an empty scene, cleared prefs and no level chosen; each scene is built on load by the
/// example's own scene code.
/// </summary>
public abstract class SceneTest
{
    static SceneTest()
    {
        SceneManager.sceneLoaded += LevelScene.Loaded;
    }

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        EngineHost.Start(LevelScene.Scenes);
        GameGlobalEnviroment.mapID = GameGlobalEnviroment.levelID = -1;
        UMSceneSwitch.currentID = 0;
        UMLevelInitializer.useOffical = true;
        GlobalVariable.numbercalladsunity = 0;
    }

    protected static void OpenLevel(int mapID, int levelID)
    {
        GameGlobalEnviroment.mapID = mapID;
        GameGlobalEnviroment.levelID = levelID;
        SceneManager.LoadScene("Level");
        EngineHost.Run(0.5f);
    }

    /// <summary>Presses the pointer at from, moves it to to and releases it, a frame each.</summary>
    protected static void Stroke(Vector2 from, Vector2 to)
    {
        EngineHost.SetPointer(from, true);
        EngineHost.Step();
        EngineHost.SetPointer(to, true);
        EngineHost.Step();
        EngineHost.SetPointer(to, false);
        EngineHost.Step();
    }

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>Makes two objects' colliders overlap by moving the first onto the second, then runs frames.</summary>
    protected static void Touch(string who, string what, float seconds = 0.1f)
    {
        GameObject.Find(who).transform.position = GameObject.Find(what).transform.position;
        EngineHost.Run(seconds);
    }
}
