/// <summary>
/// PlayerPrefs key names shared by the menus.
/// </summary>
public static class GlobalVariables
{
    public const string PageCount_LevelSelection = "PageCount_LevelSelection";
    public const string NoAdsDone = "NoAdsDone";
    public const string sTotalUnlockedLevels = "sTotalUnlockedLevels";
}
