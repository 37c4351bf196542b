/*
 * Drives a Facebook button whose label and visibility follow the login state and which, when
 * clicked, either asks for login or starts a share or invite. Awake stores the instance in Obj.
 * Start and each FBMainMenu.LoggedInEvent received while enabled call LoggedInEventHandler to set
 * the label. A click or extClick("shareOnly") schedules AfterClick half a second later, which
 * reads the per-instance role flags (IsAskForLives, IsShare, InviteFbShare, InviteOnly) to decide
 * what to do.
 */
using UnityEngine;
using UnityEngine.UI;

public class FBLoginButton : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so with several buttons in a scene it holds the last one awakened.
	/// </summary>
	public static FBLoginButton Obj = null;
	
	public delegate void Login();
	/// <summary>
	/// Static, so one subscription hears requests from every button instance.
	/// </summary>
	public static event Login LoginEvent;
	
	public Text LoginText;
    /// <summary>
    /// Both arrays are indexed by languageSetup.CurrentlangIndex and hold 12 entries each, so the
    /// language order must match and a larger index throws; the last entry is passed through
    /// ReverseTxt.
    /// </summary>
    public string[] FbConnect = { "Connect", "Connecté", "Conectar", "Conectar", "Connettiti", "Sluit", "подключить", "Verbinden", "연결", "接続", "连接面子书", ReverseTxt("تسجيل الدخول") };
    public string[] FbDisConnect = { "Disconnect", "Débranchez", "Desconectar", "Desconectar", "Disconnetti", "Koppel", "Отключиться", "Trennen Sie", "연결 해제", "切断", "终止连线", ReverseTxt("قطع الاتصال") };

    /// <summary>
    /// Only element 0 is ever deactivated; a non-empty array also keeps this button visible in
    /// MenuScene after login.
    /// </summary>
    public GameObject[] RefBtn;

    /// <summary>
    /// Static because the array field initializers above call it, and they cannot call instance
    /// methods.
    /// </summary>
    public static string ReverseTxt(string text)
    {
        return ArabicSupport.ArabicFixer.Fix(text);
    }

    /// <summary>
    /// Reads FB.IsLoggedIn directly and only uses the localized arrays, unlike
    /// LoggedInEventHandler's fixed "Get Lives" and "Share It" labels.
    /// </summary>
    public void changeTexts()
    {if (Facebook.Unity.FB.IsLoggedIn)
        {
            LoginText.text = FbDisConnect[languageSetup.CurrentlangIndex];
        }
        else
        {
            LoginText.text = FbConnect[languageSetup.CurrentlangIndex];
        }
        
    }

    public bool IsAskForLives;
	public bool IsShare;

    public bool IsBeatShare, IsFactShare;
	
	public bool ShouldBeActive;
	public bool InviteFbShare;
	public bool InviteOnly;
	public bool ShowFriendsOnLoggedIn;
	public static bool fconnected;
	
	void Awake(){
		Obj = this;
	}
	
	void Start()
	{
		// Applies the current state once, so the label is right even if no LoggedInEvent fires
		// while enabled.
		LoggedInEventHandler(Facebook.Unity.FB.IsLoggedIn);
	}
	
	void openLvlselection()
	{
		if(PlusButtonsAPIExample.mee)
		{
			PlusButtonsAPIExample.mee.HideButtons();
		}
	}
	
	/// <summary>
	/// Only "shareOnly" acts; IsShare stays set, so later login events show the share label.
	/// </summary>
	public void extClick(string action="aa")
	{
		if(action=="shareOnly")
		{
			IsShare=true;
			Invoke("AfterClick",0.5f);
		}
	}
	
	
	void AfterClick()
	{
		if(FBMainMenu.IsFBPopupOpened)
		{
			return;
		}
		Debug.Log(GlobalVariables.mMenuState+" fb : "+Facebook.Unity.FB.IsLoggedIn);
		// In MenuScene, clicks are ignored unless the menu is in its Menu state.
		if(Application.loadedLevelName=="MenuScene"&& GlobalVariables.mMenuState!=eMENU_STATE.Menu)
		{
			return;
		}

        if (Facebook.Unity.FB.IsLoggedIn == false)
        {
            // Logged out: the wanted follow-up is stored in FBMainMenu flags before LoginEvent is
            // raised.
            if (IsShare)
            {
                FBMainMenu.IsShareOnLoggedIn = true;
            }
            if (IsAskForLives)
            {
                FBMainMenu.OpenPopupOnLoggedIn = true;
            }
            if (ShowFriendsOnLoggedIn)
            {
                FBMainMenu.ShouldShowScores = true;
            }
            if (LoginEvent != null)
                LoginEvent();
        }else if(IsAskForLives)
        {
            if(FBMainMenu.IsFBPopupOpened)
            {
                return;
            }
        }else if (IsShare)
		{
			if(InviteFbShare==false)
			{
				{
					if(IsBeatShare==false && IsFactShare==false)
						{
							if(Application.loadedLevelName=="TrainSelection")
							{
								FBMainMenu.Instance.ShareLevelComplete();
							}
							else
							{
								// Moves the button far off-screen instead of deactivating it, so
								// OnDisable does not run and it stays subscribed to LoggedInEvent.
								gameObject.transform.localPosition = new Vector3(-100,5000,0);
							
								if(RefBtn.Length>0)
								{
							    	Debug.Log(gameObject.transform.localPosition+" arj lshare---------"+gameObject);
									RefBtn[0].SetActive(false);
								}
								
								FBMainMenu.Instance.ShareLevelComplete();
							}
						}
					else
						if(IsBeatShare)
					{
						
					}
					else if(IsFactShare)
					{
					}
					Debug.Log("sharing..");
				}
				
				
			}
			else
			{
				Debug.Log("invitesharing..");
				FBMainMenu.Instance.InviteShare();
			}
		}
		else
		{
			// A logged-in InviteOnly button does nothing on click.
			if(InviteOnly)
				return;
			if (LoginEvent != null)
				LoginEvent();
		}
	}
	
	public void OnMouseDown()
	{
        if (!gameConfigs.IsSubscribePopupOpened)
        {
            // The 0.5 s delay matches the punch animation's time, so the action follows it.
            iTween.PunchScale(gameObject, iTween.Hash("x", 0.2, "y", 0.2, "time", 0.5));

            Invoke("AfterClick", 0.5f);
        }
	}
	
	void OnEnable()
	{
		FBMainMenu.LoggedInEvent += LoggedInEventHandler;
	}
	void OnDisable()
	{
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;
	}
	
	void OnDestroy()
	{
		// Removing a handler that is no longer subscribed is a no-op, so running after OnDisable
		// is harmless.
		FBMainMenu.LoggedInEvent -= LoggedInEventHandler;
	}
	
	void LoggedInEventHandler(bool isLoggedIn)
	{
		Debug.Log("loaded scene "+Application.loadedLevelName);
		
		// With no Text assigned, nothing below runs, including fconnected and PlayerPrefs updates.
		if(!LoginText)
		{
			return;
		}
		
		if(isLoggedIn)
		{
			if(IsAskForLives)
				LoginText.text="Get Lives";
			else if(IsShare)
				LoginText.text="Share It";
			else
			{
				LoginText.text = FbDisConnect[languageSetup.CurrentlangIndex];
				fconnected = true;
               
				PlayerPrefs.SetString(GlobalVariables.ConnectedFb,"true");
				if(Application.loadedLevelName == "TrainSelection"){
					TrainSelectionHandler.Instance.OnUnlockTrain(2);
				}
			}
			// Once logged in, the button hides itself unless ShouldBeActive is set. The exception
			// is in "MenuScene" when RefBtn has entries.
			if(gameObject.activeInHierarchy&&!ShouldBeActive)
			{
				if(RefBtn.Length>0 && Application.loadedLevelName == "MenuScene")
				{
					
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			
		}
		else
		{
            // Share buttons keep their label when logged out; the connect label is restored only
            // in MenuScene.
            if (IsShare == false)
            {
                if (Application.loadedLevelName == "MenuScene")
                {
                    LoginText.text = FbConnect[languageSetup.CurrentlangIndex];
                }
                fconnected = false;
            }
			if(IsAskForLives)
				LoginText.text="Get Lives";
		}
	}
}
