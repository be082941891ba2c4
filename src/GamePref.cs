/*
 * Keeps the player's progress in PlayerPrefs, one key per value. There is a single coin total, a
 * flag per object path, and a star count and a hint flag per level, keyed as prefix_map_level.
 * Each setter saves at once.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs store for the official maps: coins, collected objects, stars and opened hints.
/// </summary>
public static class GamePref {
    static string coinKey = "coin";
    static string unActiveObjectKey = "UAO";
    static string starKey = "star";
    static string hintKey = "hint";

    public static int getCoin() {
        return PlayerPrefs.GetInt(coinKey, 0);
    }

    public static void addCoin(int value) {
        PlayerPrefs.SetInt(coinKey, getCoin() + value);
        PlayerPrefs.Save();
    }

    public static bool isUnActiveObject(string path) {
        return PlayerPrefs.GetInt(unActiveObjectKey + "_" + path, 0) == 1;
    }

    public static void setUnActiveObject(string path) {
        PlayerPrefs.SetInt(unActiveObjectKey + "_" + path, 1);
        PlayerPrefs.Save();
    }

    public static int getStarPerLevel(int mapID, int levelID) {
        // A result of -1 means no stars were ever stored for the level, which is different from 0.
        return PlayerPrefs.GetInt(starKey + "_" + mapID + "_" + levelID, -1);
    }

    public static void addStar(int mapID, int levelID, int number) {
        // The first add counts from 0 rather than -1: adding 3 to a level with no entry stores 3.
        PlayerPrefs.SetInt(starKey + "_" + mapID + "_" + levelID, Mathf.Max(getStarPerLevel(mapID, levelID), 0) + number);
        PlayerPrefs.Save();
    }

    public static bool isHintOpened(int mapID, int levelID) {
        return PlayerPrefs.GetInt(hintKey + "_" + mapID + "_" + levelID, 0) == 1;
    }

    public static void setHintOpened(int mapID, int levelID) {
        PlayerPrefs.SetInt(hintKey + "_" + mapID + "_" + levelID, 1);
        PlayerPrefs.Save();
    }
}
