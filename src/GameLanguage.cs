using System.Collections.Generic;

/// <summary>
/// English texts by key; an unknown key comes back as it is.
/// </summary>
public static class GameLanguage {
    static Dictionary<string, string> texts = new Dictionary<string, string> {
        { "LC", "LEVEL COMPLETE" },
        { "LF", "LEVEL FAILED" },
        { "Map1LCLinesParam", "LINES" },
        { "Map1LCCoinParam", "COINS" },
        { "Map1LCTotalCoinParam", "TOTAL COINS" }
    };

    public static string getText(string key) {
        string text;
        return texts.TryGetValue(key, out text) ? text : key;
    }
}
