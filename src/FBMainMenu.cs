using System;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Facebook log-in, sharing and invites, kept across scene loads. FBLoginButton asks for a log-in or
/// log-out through its LoginEvent; the outcome goes to every button through LoggedInEvent.
/// </summary>
public class FBMainMenu : MonoBehaviour
{
	public static FBMainMenu Instance;

	public static bool IsFBPopupOpened;
	public static bool IsShareOnLoggedIn;
	public static bool OpenPopupOnLoggedIn;
	public static bool ShouldShowScores;

	public delegate void LoggedIn(bool isLoggedIn);
	public static event LoggedIn LoggedInEvent;

	public string ShareUrl = "https://play.google.com/store/apps/details?id=com.traingame.trains";

	public static bool IsInternetON
	{
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		FB.Init();
	}

	void OnEnable()
	{
		FBLoginButton.LoginEvent += OnLoginRequested;
	}

	void OnDisable()
	{
		FBLoginButton.LoginEvent -= OnLoginRequested;
	}

	/// <summary>Logs out when logged in, else logs in and then shares if a share was waiting for it.</summary>
	void OnLoginRequested()
	{
		if (FB.IsLoggedIn)
		{
			FB.LogOut();
			RaiseLoggedIn(false);
			return;
		}
		FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, loggedIn =>
		{
			RaiseLoggedIn(loggedIn);
			if (loggedIn && IsShareOnLoggedIn)
			{
				IsShareOnLoggedIn = false;
				ShareLevelComplete();
			}
		});
	}

	static void RaiseLoggedIn(bool loggedIn)
	{
		if (LoggedInEvent != null)
		{
			LoggedInEvent(loggedIn);
		}
	}

	public void ShareLevelComplete()
	{
		FB.ShareLink(new Uri(ShareUrl), Application.productName, "Come and drive my trains!");
	}

	public void InviteShare()
	{
		FB.AppRequest("Come and drive trains with me!", Application.productName);
	}
}
