using UnityEngine;

/// <summary>
/// Game state shared by the scenes.
/// </summary>
public static class GlobalVariables
{
    // SdkMamage.JavaAwardStar saves the stars under "StarsNumber"; they are read back on the next start.
    public static int numberOfStars = PlayerPrefs.GetInt("StarsNumber");
    public static int selectedHospital;

    // In-app purchases: no purchase code sets them.
    public static bool hospital2Owned;
    public static bool hospital23Owned;
    public static bool allInappsOwned;

    public static bool backPressed;
    // LoadingScript loads loadingLevelToLoad - 1, so the first scene opens the main menu, build index 1.
    public static int loadingLevelToLoad = 2;
    public static int lastLoadedLevel;
}
