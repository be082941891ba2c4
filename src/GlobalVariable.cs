/// <summary>
/// Ad settings: placeholder unit ids, mediation switch, interstitial interval, rewarded views.
/// </summary>
public static class GlobalVariable {
    public static string banneradmob = "ca-app-pub-3940256099942544/6300978111";
    public static string interadmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationinteradmob = "ca-app-pub-3940256099942544/1033173712";
    public static string mediationrewardedvideoadmob = "ca-app-pub-3940256099942544/5224354917";
    public static bool mediationadmob = false;
    public static float timerad = 30;
    public static int numbercalladsunity = 0;
}
