using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part for the level scene as a new player would, and prints what the
/// player sees.
/// </summary>
public static class Example
{
    static void Main()
    {
        PlayerPrefs.DeleteAll();
        EngineHost.Start(LevelScene.Scenes);
        SceneManager.sceneLoaded += LevelScene.Loaded;
        SceneManager.LoadScene("Level");
        EngineHost.Run(0.5f);
        Console.WriteLine("Level " + Find<Text>("UpperCanvas/LevelName/Text").text);

        Stroke(new Vector2(400, 200), new Vector2(600, 150));
        Stroke(new Vector2(700, 150), new Vector2(900, 200));
        Move("Character", "Coin");
        Move("Character", "Goal");
        Console.WriteLine("Coins " + Find<Text>("UpperCanvas/CoinManager/Number").text);
        Show().transform.Find("Background/Button/Next level Button").GetComponent<Button>().onClick.Invoke();
        EngineHost.Run(0.5f);
        Console.WriteLine("Level " + Find<Text>("UpperCanvas/LevelName/Text").text);
        Move("Character", "Danger");
        Show();
    }

    static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    /// <summary>Presses the pointer at from, drags it to to over frames, and releases it.</summary>
    static void Stroke(Vector2 from, Vector2 to)
    {
        for (int i = 0; i <= 4; i++)
        {
            EngineHost.SetPointer(Vector2.Lerp(from, to, i / 4f), true);
            EngineHost.Step();
        }
        EngineHost.SetPointer(to, false);
        EngineHost.Step();
    }

    static void Move(string who, string to)
    {
        GameObject.Find(who).transform.position = GameObject.Find(to).transform.position;
        EngineHost.Run(1.5f);
    }

    /// <summary>Prints the result panel's title, stars, rows and whether it offers the next level.</summary>
    static LevelCompleteController Show()
    {
        LevelCompleteController panel = UnityEngine.Object.FindObjectOfType<LevelCompleteController>();
        Transform background = panel.transform.Find("Background");
        Console.WriteLine(background.Find("Top/Title/Text").GetComponent<Text>().text);
        int stars = 0;
        foreach (Transform star in background.Find("Top/Star")) if (star.GetChild(0).GetComponent<Image>().enabled) stars++;
        Console.WriteLine("Stars " + stars);
        foreach (Transform row in background.Find("Parameter"))
            Console.WriteLine("  " + row.Find("Label").GetComponent<Text>().text + ": " + row.Find("Param").GetComponent<Text>().text);
        Console.WriteLine(background.Find("Button/Next level Button") ? "Next level offered" : "No next level");
        return panel;
    }
}
