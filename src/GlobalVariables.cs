/// <summary>
/// State and PlayerPrefs key names shared by every screen.
/// </summary>
public enum eMENU_STATE { InititalAniamtion, Menu, Settings, Store, ExitPopUp, LevelSelection, TrainSelection, Sharepop, UnlockTrainsPopUp }

public enum eCURRENT_SCENE { Menu, TrainSelection, GamePlay }

public enum eGAME_STATE { None, GamePlay }

/// <summary>
/// ExternalInterfaceHandler gives None through Exit their own cases; every later value, and
/// RemoveAds, is bought through billing under its own name.
/// </summary>
public enum eBUTTON_CALL_STATE
{
	None, ShowPopUpAds, RemoveAds, SignIn, ShowLeaderboard, ShowAchievement, MoreGames, PromoCode, Exit,
	/// <summary>
	/// PackCoins gives these packs 10000, 25000, 50000, 100000 and 200000 coins in that order;
	/// UltraPack gets its default of 500000.
	/// </summary>
	MiniPack, BoosterPack, SuperPack, ProPack, MegaPack, UltraPack,
	UnlockAllLevels, UnlockAllVehicles, UnlockAllLevelsAndVehicles
}

public enum eACHIEVEMENTS_STATE { None }

public enum eADS_STATE { None, Menu }

public enum eACHIEVEMENTSTAG { Unlock_AllTrains }

public enum e_TRAINSELECTIONPAGE_sSTATE { ButtonEnabled, Animating }

public static class GlobalVariables
{
	public static eMENU_STATE mMenuState;
	public static eCURRENT_SCENE mCurrentScene;
	public static eGAME_STATE mGameState;

	/// <summary>
	/// Starts empty; a screen sets it to name the scene that is to be loaded next.
	/// </summary>
	public static string sSceneToBeLoaded = string.Empty;

	public static string sTotalCoinsAvaliable = "TotalCoinsAvaliable";
	public static string sTotalStarsGained = "TotalStarsGained";
	public static string sStarsGainedInEachLevel = "StarsGainedInLevel";
	/// <summary>
	/// The shop reads this count with a default of 1, so a fresh install has one level unlocked;
	/// reaching iTotalLevels counts as all levels bought.
	/// </summary>
	public static string sTotalUnlockedLevels = "TotalUnlockedLevels";
	/// <summary>
	/// Read without a default, so it is 0 on a fresh install; reaching iTotalTrainsAvalaiable marks
	/// all trains as bought and makes the achievement unlockable.
	/// </summary>
	public static string sTotalTrainsUnlocked = "TotalTrainsUnlocked";
	public static string sTrainsUnlockedString = "TrainsUnlockedString";
	public static string sSoundsString = "Sounds";
	public static string ConnectedFb = "ConnectedFb";
	public static string popupRaised = "popupRaised";

	/// <summary>One name, price and unlock character per train.</summary>
	public static int iTotalTrainsAvalaiable = 20;
	/// <summary>The number of leveldata entries in Resources/LevelData.xml.</summary>
	public static int iTotalLevels = 10;
	/// <summary>
	/// Levels are counted from 1, while the selected train index starts at 0.
	/// </summary>
	public static int iCurrentLevel = 1;
	public static int iNextLevelToUnlock = 1;
	public static int i_CurrentTrainSelected = 0;

	// Prices charged for trains 1 to 20; TrainSelectionHandler.SetVisibilityOfBuyButton displays them.
	public static int iTrain1Cost = 0, iTrain2Cost = 5000, iTrain3Cost = 10000, iTrain4Cost = 15000, iTrain5Cost = 20000;
	public static int iTrain6Cost = 30000, iTrain7Cost = 45000, iTrain8Cost = 60000, iTrain9Cost = 100000, iTrain10Cost = 110000;
	public static int iTrain11Cost = 120000, iTrain12Cost = 130000, iTrain13Cost = 140000, iTrain14Cost = 150000, iTrain15Cost = 160000;
	public static int iTrain16Cost = 170000, iTrain17Cost = 180000, iTrain18Cost = 190000, iTrain19Cost = 195000, iTrain20Cost = 200000;
}
