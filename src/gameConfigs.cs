using UnityEngine;

/// <summary>
/// The game's side of the phone: installed packages, toasts, the two-button dialog and local
/// reminders, plus the spinner shown while a scene loads. Kept across scene loads.
/// </summary>
public class gameConfigs : MonoBehaviour
{
	public static gameConfigs mee;
	public static bool IsSubscribePopupOpened;

	public AsyncLevelLoadingAnim _asyncLoader;

	void Awake()
	{
		mee = this;
		DontDestroyOnLoad(gameObject);
	}

	public static bool isGameInstalled(string package)
	{
		return Phone.IsInstalled(package);
	}

	public void jarToast(string message)
	{
		Phone.Toast(message);
	}

	/// <summary>The phone answers through OnCustomPopupAnswer.</summary>
	public void showCustomPopup(string message, string yes, string no, string title, string extra)
	{
		Phone.ShowDialog(title, message, yes, no);
	}

	/// <summary>
	/// The phone's message with the dialog's answer, "Yes" or "No". Yes on a free-cash offer keeps the
	/// offered game, opens its store page and tells the train screen; any answer ends the popup.
	/// </summary>
	public void OnCustomPopupAnswer(string answer)
	{
		if (answer == "Yes" && GameConfigs2015.IsFreeCashPopupOpened)
		{
			if (!PlayerPrefs.HasKey("IsGameInstalling"))
			{
				PlayerPrefs.SetString("IsGameInstalling", GameConfigs2015.FreeCashGames[PlayerPrefs.GetInt("CurrentFreeCashGame", 0)]);
			}
			Application.OpenURL(GameConfigs2015.getLinkToUrl(PlayerPrefs.GetString("IsGameInstalling")));
			GameConfigs2015.OnDownloadFreeCashGame();
		}
		GameConfigs2015.IsFreeCashPopupOpened = false;
	}

	public void showAsyncLoader()
	{
		_asyncLoader.showme();
	}

	void OnLevelWasLoaded(int level)
	{
		_asyncLoader.hideme();
	}

	/// <summary>Going to the background schedules the reminders; coming back clears them.</summary>
	void OnApplicationPause(bool paused)
	{
		if (paused)
		{
			PushNotificator.ShowLocalNotification(0);
		}
		else
		{
			PushNotificator.ClearLocalNotifications();
		}
	}
}
