/// <summary>
/// The official maps: level count, free-hint levels and the Resources path of each level prefab.
/// </summary>
public static class GameSceneList {
    public static MapInformation[] mapsInformation = new MapInformation[] {
        new MapInformation("Levels/Map1/Level", 2, 1)
    };

    public class MapInformation {
        public int numberOfLevel;
        // Levels below this id get their hint free.
        public int preOpenLevel;
        string prefabPath;

        public MapInformation(string prefabPath, int numberOfLevel, int preOpenLevel) {
            this.prefabPath = prefabPath;
            this.numberOfLevel = numberOfLevel;
            this.preOpenLevel = preOpenLevel;
        }

        public string getLevelPrefab(int levelID) {
            return prefabPath + (levelID + 1);
        }
    }
}
