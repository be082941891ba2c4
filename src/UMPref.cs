/*
 * Static PlayerPrefs store for user-made levels: the level count, the current and last played IDs,
 * and per-level saved and draft ("pre") content under keys of the form prefix_ID. Each setter
 * saves PlayerPrefs right away.
 */
using UnityEngine;
public static class UMPref {
    static string nLevelKey = "numlevel";
    static string currentLevel = "UMCL";
    static string contentKey = "UMC";
    static string preContentKey = "PUMCP";
    static string lastPlayLevelKey = "LPL";

    public static void setCurrentLevelID(int ID) {
        PlayerPrefs.SetInt(currentLevel, ID);
        PlayerPrefs.Save();
    }

    public static int getCurrentLevelID() {
        return PlayerPrefs.GetInt(currentLevel, 0);
    }

    public static int numberOfLevel() {
        return PlayerPrefs.GetInt(nLevelKey, 0);
    }

    static void setNumberOfLevel(int number) {
        PlayerPrefs.SetInt(nLevelKey, number);
        PlayerPrefs.Save();
    }

    public static string loadLevelContent(int levelID) {
        // For example, level 3 reads "UMC_3". A level that was never saved returns an empty
        // string.
        return PlayerPrefs.GetString(contentKey + "_" + levelID);
    }

    public static string loadLevelPreContent(int levelID) {
        return PlayerPrefs.GetString(preContentKey + "_" + levelID);
    }

    public static void saveLevel(int levelID, string content) {
        PlayerPrefs.SetString(contentKey + "_" + levelID, content);
        PlayerPrefs.Save();
        // The count only grows to cover the saved ID. Saving ID 5 with a count of 3 makes it 6,
        // which leaves IDs 3 and 4 empty, and saving ID 1 keeps it at 3.
        setNumberOfLevel(Mathf.Max(numberOfLevel(), levelID + 1));
    }

    public static void savePreLevel(int levelID, string preContent) {
        PlayerPrefs.SetString(preContentKey + "_" + levelID, preContent);
        PlayerPrefs.Save();
    }

	public static int getLastPlayLevel() {
		return PlayerPrefs.GetInt(lastPlayLevelKey, 0);
	}

	public static void setLastPlayLevel(int levelID) {
		PlayerPrefs.SetInt(lastPlayLevelKey, levelID);
		PlayerPrefs.Save();
	}
}
