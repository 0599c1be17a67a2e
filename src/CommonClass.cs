/// <summary>
/// Values the screens and scenes share; being static they outlive scene loads.
/// </summary>
public static class CommonClass
{
	/// <summary>
	/// Level being played, 1 to 40 (the menu's first start counts as level 1 for the tutorial).
	/// </summary>
	public static int _LevelSelectedButton = 1;
	/// <summary>
	/// 1 makes the menu scene open on level selection.
	/// </summary>
	public static int _OpenGUIScreenMagInt = 0;
	public static int _CurrentLevelScore = 0;
	public static int _StarsInlevel = 0;
	public static int _CountForRateGame = 0;
	public static bool _Is_New_High_Score = false;
	/// <summary>
	/// Set while the quit question is asked from the main menu.
	/// </summary>
	public static bool _AppQuit = false;
	public static bool _backFromPause = false;
	public static bool dontChangeCamPos = false;
	public static bool twentyLevelUnlock = false;
	/// <summary>
	/// Screen the store goes back to.
	/// </summary>
	public static string _StoreGUIUserDataForFreeCoins = string.Empty;
}
