/// <summary>
/// The chosen map and level ids; -1 until a level is chosen.
/// </summary>
public static class GameGlobalEnviroment {
    public static int mapID = -1;
    public static int levelID = -1;
}
