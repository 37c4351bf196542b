/*
 * Routes every button request from the game's screens to the phone, Play Games, the browser or
 * in-app billing, based on the button's eBUTTON_CALL_STATE. Requests that need no payment are
 * handled at once; any state without its own case is sent to InAppBilling as a purchase, and the
 * billing answer comes back later through OnPurchaseAnswered. A successful purchase writes its
 * reward to PlayerPrefs, asks every live shop component to recheck its buttons, and then reports
 * to the caller's callback. Only the SignIn case and purchases answer the callback; the other
 * cases return without calling it.
 */
using UnityEngine;

/// <summary>
/// The game's one door to outside services: ads, billing, Play Games and web pages. Kept across scene
/// loads; screens call OnExternalCallFromGame and get the outcome through their callback.
/// </summary>
public class ExternalInterfaceHandler : MonoBehaviour
{
	public static ExternalInterfaceHandler Instance;

	/// <summary>
	/// These four strings are the status values a CallBack receives; only the complete and failed
	/// ones are passed by this class.
	/// </summary>
	public static string sInApp_Transcation_Complete = "InApp_Transaction_Complete";
	public static string sInApp_Transcation_Failed = "InApp_Transaction_Failed";
	public static string sRestoredPurchasedProducts = "Restored_Purchased_Products";
	public static string sAuthenticatedAteStart = "Authenticated_At_Start";

	public delegate void CallBack(eBUTTON_CALL_STATE _state, string _status);

	public string MoreGamesUrl = "market://search?q=pub:TrainGame";
	public string PromoCodeUrl = "https://play.google.com/redeem";

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	/// <summary>
	/// _achievement and _adsState are accepted but never read; only _state chooses the case, and
	/// _callBack is kept only for SignIn and purchases.
	/// </summary>
	public void OnExternalCallFromGame(eBUTTON_CALL_STATE _state, string _data, CallBack _callBack, eACHIEVEMENTS_STATE _achievement, eADS_STATE _adsState)
	{
		switch (_state)
		{
		case eBUTTON_CALL_STATE.ShowPopUpAds:
			// Any stored value other than exactly "Success" counts as ads still on, including a
			// missing key. OnPurchaseAnswered writes "Success" after a RemoveAds purchase.
			if (PlayerPrefs.GetString("NoAdsPurchase") != "Success")
			{
				GetComponent<CBMessages>().showInterstitial();
			}
			break;
		case eBUTTON_CALL_STATE.SignIn:
			// Acts as a toggle: one call signs out a signed-in player, and the next call
			// authenticates again.
			if (PlayGameServices.isSignedIn())
			{
				PlayGameServices.signOut();
			}
			else
			{
				PlayGameServices.authenticate();
			}
			// The sign-in state is read again after the call, so the cached flag and the menu
			// textures follow whatever PlayGameServices reports now.
			GameConfigs2015.CSignIn = PlayGameServices.isSignedIn();
			// The check is needed because the menu handler exists only while the menu scene is
			// loaded; from other screens just the flag changes.
			if (MenuPageHandler.Instance)
			{
				if (GameConfigs2015.CSignIn)
					MenuPageHandler.Instance.CheckSignInTexture();
				else
					MenuPageHandler.Instance.changeTextures();
			}
			// SignIn always reports complete, even when the sign-in did not succeed; the caller
			// must read GameConfigs2015.CSignIn for the result.
			Answer(_callBack, _state, sInApp_Transcation_Complete);
			break;
		case eBUTTON_CALL_STATE.ShowLeaderboard:
			PlayGameServices.showLeaderboards();
			break;
		case eBUTTON_CALL_STATE.ShowAchievement:
			PlayGameServices.showAchievements();
			break;
		case eBUTTON_CALL_STATE.MoreGames:
			Application.OpenURL(MoreGamesUrl);
			break;
		case eBUTTON_CALL_STATE.PromoCode:
			Application.OpenURL(PromoCodeUrl);
			break;
		case eBUTTON_CALL_STATE.Exit:
			Application.Quit();
			break;
		case eBUTTON_CALL_STATE.None:
			break;
		default:
			// The default case covers RemoveAds, the six coin packs and the three unlock-alls. The
			// enum name itself is the product id, so renaming a member changes what billing is
			// asked to sell.
			InAppBilling.Purchase(_state.ToString(), paid => OnPurchaseAnswered(_state, paid, _callBack));
			break;
		}
	}

	/// <summary>
	/// Grants a paid product: coins for a pack, the unlocks for an unlock-all, no ads for RemoveAds;
	/// the shop then marks what is bought.
	/// </summary>
	void OnPurchaseAnswered(eBUTTON_CALL_STATE _state, bool paid, CallBack _callBack)
	{
		// A failed or cancelled payment grants nothing and does not refresh the shop.
		if (!paid)
		{
			Answer(_callBack, _state, sInApp_Transcation_Failed);
			return;
		}
		switch (_state)
		{
		case eBUTTON_CALL_STATE.RemoveAds:
			PlayerPrefs.SetString("NoAdsPurchase", "Success");
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevels:
			UnlockAllLevels();
			break;
		case eBUTTON_CALL_STATE.UnlockAllVehicles:
			UnlockAllVehicles();
			break;
		case eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles:
			UnlockAllLevels();
			UnlockAllVehicles();
			break;
		default:
			// Coins are added to the stored total. For example, MiniPack on a balance of 3000
			// stores 13000, and UltraPack falls to PackCoins' default of 500000.
			PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable) + PackCoins(_state));
			// The train screen shows the balance, so it is refreshed only when that screen is
			// live.
			if (TrainSelectionHandler.Instance)
			{
				TrainSelectionHandler.Instance.UpdateCoins();
			}
			break;
		}
		// Every live shop component is refreshed, so both the menu store and the train screen's
		// shop grey out what has just been bought.
		foreach (ButtonVisibilityForShopAndChangeText shop in FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)))
		{
			shop.OnActionCompletedToHideButtons();
		}
		Answer(_callBack, _state, sInApp_Transcation_Complete);
	}

	static int PackCoins(eBUTTON_CALL_STATE pack)
	{
		switch (pack)
		{
		case eBUTTON_CALL_STATE.MiniPack: return 10000;
		case eBUTTON_CALL_STATE.BoosterPack: return 25000;
		case eBUTTON_CALL_STATE.SuperPack: return 50000;
		case eBUTTON_CALL_STATE.ProPack: return 100000;
		case eBUTTON_CALL_STATE.MegaPack: return 200000;
		// UltraPack reaches this default case, as would any other state passed in.
		default: return 500000;
		}
	}

	void UnlockAllLevels()
	{
		PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, GlobalVariables.iTotalLevels);
	}

	/// <summary>
	/// On the train screen its own method unlocks them; elsewhere the count is set, and that screen's
	/// CheckAllTrainsUnlocked writes the unlock string on its next load.
	/// </summary>
	void UnlockAllVehicles()
	{
		// The Instance field is only non-null while the train screen is loaded.
		if (TrainSelectionHandler.Instance)
		{
			TrainSelectionHandler.Instance.UnlockAllTrains();
		}
		else
		{
			// Only the count is written here; the per-train unlock string is left for the train
			// screen to bring in line.
			PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		}
	}

	static void Answer(CallBack _callBack, eBUTTON_CALL_STATE _state, string _status)
	{
		Debug.Log(_state + " : " + _status);
		if (_callBack != null)
		{
			_callBack(_state, _status);
		}
	}
}
