using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Settings of the free-cash offers and the tester check. Each FreeCashGames entry is
/// "package&amp;referrer"; FreeCashCoins holds the reward of the entry at the same index.
/// </summary>
public class GameConfigs2015 : MonoBehaviour
{
	public static bool CSignIn;
	public static bool IsFreeCashPopupOpened;

	public static List<string> FreeCashGames = new List<string> {
		"com.traingame.citybus&referrer=utm_source%3Dtraingame",
		"com.traingame.cargoship&referrer=utm_source%3Dtraingame",
		"com.traingame.airport&referrer=utm_source%3Dtraingame"
	};
	public static int[] FreeCashCoins = { 2000, 3000, 5000 };

	/// <summary>Device ids that get the tester push tag; none by default.</summary>
	public static List<string> TesterDeviceIds = new List<string>();

	public delegate void FreeCashEvent();
	public static event FreeCashEvent DownloadFreeCashGame;

	public delegate void TesterEvent(bool isTester);
	public static event TesterEvent TesterEventIm;

	/// <summary>
	/// Raised once, after the kept objects' Start methods have subscribed (PushNotificator is added
	/// before this component).
	/// </summary>
	void Start()
	{
		if (TesterEventIm != null)
		{
			TesterEventIm(TesterDeviceIds.Contains(SystemInfo.deviceUniqueIdentifier));
		}
	}

	public static void OnDownloadFreeCashGame()
	{
		if (DownloadFreeCashGame != null)
		{
			DownloadFreeCashGame();
		}
	}

	/// <summary>The store page of an entry, with its referrer.</summary>
	public static string getLinkToUrl(string entry)
	{
		return "market://details?id=" + entry;
	}
}
