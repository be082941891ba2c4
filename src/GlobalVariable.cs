/// <summary>
/// Ad settings: placeholder unit ids, mediation switch, interstitial interval, rewarded views.
/// </summary>
public static class GlobalVariable {
    public static string banneradmob = "banner-ad-unit-id";
    public static string interadmob = "interstitial-ad-unit-id";
    public static string mediationinteradmob = "mediation-interstitial-ad-unit-id";
    public static string mediationrewardedvideoadmob = "mediation-rewarded-video-ad-unit-id";
    public static bool mediationadmob = false;
    public static float timerad = 30;
    public static int numbercalladsunity = 0;
}
