/*
 * Runs the main menu scene. Button presses arrive as string names through OnButtonClick, which
 * branches on the shared GlobalVariables.mMenuState, so the same name can mean different things on
 * different pages. Each page change follows a timed chain: the current page's ButtonAnims reverse,
 * a delayed call swaps the enabled Canvas and moves the camera, and ChangeState copies the private
 * _state into mMenuState half a second later. During the chain mMenuState is held at
 * LevelSelection, which no case in OnButtonClick handles, so presses are ignored until the new
 * page is ready. Store, sign-in and ad requests go through ExternalInterfaceHandler, and
 * cloud-save loads arrive through GPGManager events that are merged into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class MenuPageHandler : MonoBehaviour
{
    /// <summary>
    /// Assigned in both Awake and Start, so other scripts can reach the handler once Awake has run.
    /// If there are two instances, the later assignment wins.
    /// </summary>
    public static MenuPageHandler Instance;
    /// <summary>
    /// Start disables this image once, when PlayerPrefs "NoAdsPurchase" holds exactly "Success".
    /// </summary>
    public Image _NoAdsBtn;
    public bool IsDeleteAll = false;

    /// <summary>
    /// These three images are switched as a group. The settings background and promo button are
    /// shown together, and the credits background is shown in their place.
    /// </summary>
    [SerializeField]
    Image _SettingsBG;
    [SerializeField]
    Image _CreditsBG;
    [SerializeField]
    Image _PromoButton;

    /// <summary>
    /// OnCreditsButtonClick toggles this flag, and it is forced back to false on entering or
    /// leaving Settings. ResetBasedOnCreditsVisibility and OnCreditsShow read it.
    /// </summary>
    bool isCreditsVisible = false;

    public MenuPageCamera _cameraScr;
    /// <summary>
    /// Each page uses CallAllAnims to animate in and ReverseAll to animate out.
    /// </summary>
    public ButtonAnims _MenuPage;
    public ButtonAnims _SettingsPage;
    public ButtonAnims _StorePage;
    public ButtonAnims _ExitPopUp;
    public GameObject _languageSet;
    public Image _SoundBtn;
    /// <summary>
    /// Index 1 is used when the stored sound flag equals 1, otherwise index 0, so the array needs
    /// at least two sprites.
    /// </summary>
    public Sprite[] _SoundSpr;
    public Image _GPGSSignInBtn;
    /// <summary>
    /// Index 1 shows the signed-in look and index 0 the signed-out look.
    /// </summary>
    public Sprite[] _GPGSSpr;
    /// <summary>
    /// Holds the target state that a Call*AfterDelay method stages. ChangeState publishes it later,
    /// so it can differ from GlobalVariables.mMenuState while a transition is running.
    /// </summary>
    eMENU_STATE _state = eMENU_STATE.LevelSelection;

    /// <summary>
    /// The store content slides between local x 254 and -732, and prev_btn and Next_btn are kept
    /// visible opposite each other.
    /// </summary>
    public GameObject contentViewer;
    public GameObject prev_btn;
    public GameObject Next_btn;

    public Text signnTxt;

    /// <summary>
    /// Parallel to signOutTexts: both hold 12 entries in the same language order and are indexed by
    /// languageSetup.CurrentlangIndex.
    /// </summary>
    string[] signInTexts = new string[]{"Sign in", "Connexion", 		    "Iniciar sesión", "Iniciar Sessão", 
    "Entra", "Aanmelden", "Войти", "Anmelden", "로그인", "サインイン", "登入", ReverseTxt("تسجيل الدخول")
};

    /// <summary>
    /// Like signInTexts, its last entry goes through ReverseTxt during field initialization. That
    /// is why ReverseTxt is static: an instance field initializer cannot call an instance method.
    /// </summary>
    string[] signOutTexts = new string[]{"Sign out", "Se déconnecter", 		    "Cerrar sesión", "Desligar Sessão", 
    "Esci", "Afmelden", "Выйти", "Abmelden", "로그 아웃", "サインアウト", "登出", ReverseTxt("تسجيل الخروج")
};

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Writes one star value per level key from a digit string. dummyString grows by one digit per
    /// pass, so Substring(lop) returns only the newest digit. For "3232…", key 0 gets 3, key 1 gets
    /// 2, and so on. Over 18 digits totalStars is 9×3 + 9×2 = 45.
    /// </summary>
    void starsSetting()
    {
        string starDigits = "323232323232323232";

        string dummyString = string.Empty;
        int totalStars = 0;
        for (int lop = 0; lop < starDigits.Length; lop++)
        {
            dummyString += int.Parse(starDigits.Substring(lop, 1));
            totalStars += int.Parse(starDigits.Substring(lop, 1));

            PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + lop.ToString(), int.Parse(dummyString.Substring(lop)));
        }

        Debug.Log(totalStars + " All dummy stars " + dummyString);
    }
    /// <summary>
    /// Subscribes to the three snapshot events. OnDisable removes the same handlers, so the static
    /// events keep no reference to a disabled menu.
    /// </summary>
    void OnEnable()
    {
        GPGManager.snapshotListUserSelectedSnapshotEvent += snapshotListUserSelectedSnapshotEvent;
        GPGManager.snapshotListUserRequestedNewSnapshotEvent += snapshotListUserRequestedNewSnapshotEvent;
        GPGManager.loadSnapshotSucceededEvent += loadSnapshotSucceededEvent;
    }

    void OnDisable()
    {
        GPGManager.snapshotListUserSelectedSnapshotEvent -= snapshotListUserSelectedSnapshotEvent;
        GPGManager.snapshotListUserRequestedNewSnapshotEvent -= snapshotListUserRequestedNewSnapshotEvent;
        GPGManager.loadSnapshotSucceededEvent -= loadSnapshotSucceededEvent;
    }

    /// <summary>
    /// The chooser reports only metadata. Loading is a separate request by snapshot name, and its
    /// data comes back through loadSnapshotSucceededEvent.
    /// </summary>
    void snapshotListUserSelectedSnapshotEvent(GPGSnapshotMetadata metadata)
    {
        Debug.Log("balutmsaved snapshotListUserSelectedSnapshotEvent");
        Prime31.Utils.logObject(metadata);
        // when the user chooses a snapshot from the UI we need to do the actual load of the snapshot in a separate call
        Debug.Log("selected snapshot=" + metadata.name + " Loading..");
        PlayGameServices.loadSnapshot(metadata.name);
    }

    void snapshotListUserRequestedNewSnapshotEvent()
    {
        Debug.Log("balutmsaved snapshotListUserRequestedNewSnapshotEvent");
    }

    /// <summary>
    /// Decodes the snapshot bytes as UTF-8 text of the form levels_coins_trains_stars and merges it
    /// into PlayerPrefs. Each counter is replaced only when the saved value is higher, and a
    /// missing local key counts as 1. Example: saved "12_500_3_3213" with 8 local levels and 900
    /// coins writes 12 levels but keeps 900 coins. A non-numeric field makes int.Parse throw a
    /// FormatException, which stops the merge before the later writes.
    /// </summary>
    void loadSnapshotSucceededEvent(GPGSnapshot snapshot)
    {
        Debug.Log("balutmsaved loadSnapshotSucceededEvent");
        Prime31.Utils.logObject(snapshot);
        var converted = System.Text.Encoding.UTF8.GetString(snapshot.snapshotData);
        Prime31.Utils.logObject("saved games converted Data=" + converted);

        string[] splitValues = converted.Split('_');

        // At least four underscore-separated parts are needed. With fewer, nothing is written and
        // no toast appears; parts after the fourth are ignored.
        if (splitValues.Length > 3)
        {

            int newLevels = int.Parse(splitValues[0]);
            int newCoins = int.Parse(splitValues[1]);
            int newTrains = int.Parse(splitValues[2]);
            string stars = splitValues[3];
            string dummystar = string.Empty;

            Debug.Log("saved games :" + newLevels + " ," + newCoins + " , " + newTrains + " , " + stars);

            if (newLevels > PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels, 1))
            {
                PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, newLevels);
            }

            if (newCoins > PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable, 1))
            {
                PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, newCoins);
            }

            if (newTrains > PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked, 1))
            {
                PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, newTrains);
            }

            // Each character of the stars field is one level's star count, keyed by its position.
            // Unlike the three counters, these values are written without comparison. Example:
            // "3213" writes 3, 2, 1, 3 to keys 0 to 3. dummystar grows by one digit per pass, so
            // Substring(lop) is just the current digit.
            for (int lop = 0; lop < stars.Length; lop++)
            {
                dummystar += int.Parse(stars.Substring(lop, 1));


                PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + lop.ToString(), int.Parse(dummystar.Substring(lop)));
            }

            Debug.Log("saved games: a :" + PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels, 1) + " ," + newCoins + " , " + newTrains + " , " + stars);
            // The toast is reached only when every field parsed and was written.
            gameConfigs.mee.jarToast("Congratulations..! game Progress restored..Continue playing Train Simulator 2016");

        }
    }

    // Use this for initialization
    void Start()
    {
        // Only the menu canvas should render at start. The store canvas is hidden here, and the
        // menu canvas is enabled a few lines below.
        DisableCanvas(_StorePage.gameObject.GetComponent<Canvas>());
        CheckForRemoveAdsButtonVisibility();
        isCreditsVisible = false;

        // If the key is missing, the current value of iNextLevelToUnlock is kept as the default.
        GlobalVariables.iNextLevelToUnlock = PlayerPrefs.GetInt("TotalLevelsToUnlock", GlobalVariables.iNextLevelToUnlock);

        Instance = this;
        // No case in OnButtonClick handles InititalAniamtion, so menu presses do nothing until a
        // later ChangeState publishes Menu, for example through setToMenuPage.
        GlobalVariables.mMenuState = eMENU_STATE.InititalAniamtion;
        GlobalVariables.mCurrentScene = eCURRENT_SCENE.Menu;
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowPopUpAds, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.Menu);
        EnableCanvas(_MenuPage.gameObject.GetComponent<Canvas>());

        onSoundButtonCheck();


        // The sign-in label is checked at 3 s, and checksignindelay checks again 5 s after that.
        // First-run authentication and the extra buttons follow at 4.5 s.
        Invoke("runActions", 4.5f);
        Invoke("checksignindelay", 3f);
    }

    /// <summary>
    /// Authentication runs only on the very first launch. It is the presence of the key that
    /// matters, not its value.
    /// </summary>
    private void runActions()
    {
        if (!PlayerPrefs.HasKey("PlayingForFirstTime"))
        {
            PlayGameServices.authenticate();
            PlayerPrefs.SetInt("PlayingForFirstTime", 1);
        }

        if (FBMainMenu.IsInternetON)
        {
            if (PlusButtonsAPIExample.mee)
                PlusButtonsAPIExample.mee.ShoweButtons();
        }


    }
    /// <summary>
    /// Setting Canvas.enabled hides or shows the page's rendering while its GameObject and
    /// components stay active. If the object has no Canvas, GetComponent returns null and this
    /// throws.
    /// </summary>
    void EnableCanvas(Canvas _currentCanvas)
    {
        _currentCanvas.enabled = true;
    }

    void DisableCanvas(Canvas _currentCanvas)
    {
        _currentCanvas.enabled = false;
    }

    /// <summary>
    /// A name is only acted on when it matches the current state's case. Unknown names, and any
    /// press during LevelSelection or InititalAniamtion, do nothing. Every handled branch plays the
    /// click sound first, except "Exit" and "share_btn".
    /// </summary>
    public void OnButtonClick(string _btnName)
    {
        switch (GlobalVariables.mMenuState)
        {
            case eMENU_STATE.Menu:
                // The half-second delay lets FadeToLoading run before OnPlayClick replaces the
                // scene.
                if (_btnName == "Play")
                {
                    SoundController.Instance.OnButtonClick();
                    GlobalVariables.mCurrentScene = eCURRENT_SCENE.GamePlay;
                    _cameraScr.FadeToLoading();
                    Invoke("OnPlayClick", 0.5f);
                }
                else if (_btnName == "Settings")
                {
                    SoundController.Instance.OnButtonClick();

                    isCreditsVisible = false;
                    ResetBasedOnCreditsVisibility();

                    // Locks input at once. The Settings state is published only at the end of the
                    // OnSettingsClick → CallSettingsAfterDelay → ChangeState chain. The background
                    // fades start now, in parallel with that chain.
                    GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                    Invoke("OnSettingsClick", 0.25f);
                    EffectsOnSettingsClick();
                }
                else if (_btnName == "Store")
                {
                    SoundController.Instance.OnButtonClick();
                    OnStoreClick();
                }
                else if (_btnName == "MoreGames")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "RemoveAds")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    OnRemoveAdsClick();
                }
                else if (_btnName == "SignIn")
                {
                    SoundController.Instance.OnButtonClick();
                    // The result comes back to the SignIn branch of CallBackFromInterfaceHandler.
                    // OnSignInClick has an empty body.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SignIn, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                    OnSignInClick();

                }
                else if (_btnName == "Leaderboard")
                {
                    SoundController.Instance.OnButtonClick();
                    OnLeaderBoardClick();
                }
                else if (_btnName == "Achievement")
                {
                    SoundController.Instance.OnButtonClick();
                    OnAchievementsClick();
                }
                else if (_btnName == "UnityBackButton")
                {
                    SoundController.Instance.OnButtonClick();
                    // On the menu page, the device back button opens the exit popup instead of
                    // closing anything.
                    OnShowExitPopUp();
                }
                else if (_btnName == "NoAds")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }else if (_btnName == "share_btn")
                {
                    SoundController.Instance.OnButtonClick();
                    FBLoginButton.Obj.extClick("shareOnly");
                }
                else if (_btnName == "savegame")
                { 
                    Debug.Log("savegame ...");
                    SoundController.Instance.OnButtonClick();
                    OnSaveGameClick();
                }
                break;

            case eMENU_STATE.Settings:
                // Credits are reset before leaving, so the page reopens showing the settings
                // background rather than the credits.
                if (_btnName == "Menu" || _btnName == "UnityBackButton")
                {
                    SoundController.Instance.OnButtonClick();
                    isCreditsVisible = false;
                    ResetBasedOnCreditsVisibility();

                    GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                    Invoke("OnCloseSettings", 0.25f);
                }
                else if (_btnName == "Credits")
                {
                    SoundController.Instance.OnButtonClick();
                    // Locks input until OnCreditsShow sets the state back to Settings.
                    GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
                    Invoke("OnCreditsButtonClick", 0.25f);
                }
                else if (_btnName == "Promo")
                {
                    SoundController.Instance.OnButtonClick();
                    // OnPromoCodeClick only logs. The actual request is the external call on the
                    // next line.
                    OnPromoCodeClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.PromoCode, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "MoreGames")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MoreGames, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Sounds")
                {
                    SoundController.Instance.OnButtonClick();
                    // onSoundButtonCheck reads the flag from PlayerPrefs, so the icon reflects the
                    // toggle only after ChangeSoundState has stored the new value.
                    SoundController.Instance.ChangeSoundState();

                    onSoundButtonCheck();
                }
                break;

            case eMENU_STATE.Store:
                if (_btnName == "Close" || _btnName == "UnityBackButton")
                {
                    SoundController.Instance.OnButtonClick();
                    OnStoreCloseClick();
                }
                else if (_btnName == "NextStore")
                {
                    SoundController.Instance.OnButtonClick();
                    // Moves the content to its second position and swaps the arrows, so only Prev
                    // stays visible.
                    iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", -732, "islocal", true));
                    prev_btn.SetActive(true);
                    Next_btn.SetActive(false);
                }
                else if (_btnName == "PrevStore")
                {

                    SoundController.Instance.OnButtonClick();
                    // Returns the content to its first position at local x 254 and shows only
                    // Next.
                    iTween.MoveTo(contentViewer.gameObject, iTween.Hash("x", 254, "islocal", true));
                     Next_btn.SetActive(true);
                    prev_btn.SetActive(false);
                }
                else if (_btnName == "Buy1")
                {
                    SoundController.Instance.OnButtonClick();
                    // All six pack purchases share this callback. It reacts only to the RemoveAds
                    // and SignIn states, to None, or to a status containing
                    // sAuthenticatedAteStart.
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MiniPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Buy2")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.BoosterPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Buy3")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SuperPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Buy4")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ProPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Buy5")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MegaPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "Buy6")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UltraPack, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "NoAds")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "UnlockAllLevels")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "UnlockAllTrains")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                else if (_btnName == "UnlockAllLevelsAndTrains")
                {
                    SoundController.Instance.OnButtonClick();
                    ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
                }
                break;
            case eMENU_STATE.ExitPopUp:
                // PlayOn and the device back button both dismiss the popup. Exit forwards to the
                // external handler without a click sound.
                if (_btnName == "PlayOn" || _btnName == "UnityBackButton")
                {
                    SoundController.Instance.OnButtonClick();
                    ExitCloseClick();
                }
                else if (_btnName == "Exit")
                {
                    Debug.Log("exit");
                    OnExitClick();
                }
                break;
        }
    }

    /// <summary>
    /// Decides from the request type and status whether ButtonVisibilityForShopAndChangeText
    /// objects should hide their buttons. A completed RemoveAds purchase notifies only the first
    /// object found, and does so even when this component is inactive; if none exist, indexing [0]
    /// throws IndexOutOfRangeException. Restores, completed sign-ins and the last case notify every
    /// object, but only while this component is active and enabled.
    /// </summary>
    public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state, string _status)
    {
        if (_state == eBUTTON_CALL_STATE.RemoveAds)
        {
            if (_status == ExternalInterfaceHandler.sInApp_Transcation_Complete)
            {
                ButtonVisibilityForShopAndChangeText _script = ((FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)) as ButtonVisibilityForShopAndChangeText[])[0]);
                _script.OnActionCompletedToHideButtons();
            }
            else if ((_status == ExternalInterfaceHandler.sRestoredPurchasedProducts) && (this.isActiveAndEnabled))
            {
                // FindObjectsOfType is called again for the loop test and for each index, so the
                // loop expects the set of objects to stay the same while it runs.
                for (int i = 0; i < FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)).Length; i++)
                {
                    ButtonVisibilityForShopAndChangeText _script = ((FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)) as ButtonVisibilityForShopAndChangeText[])[i]);
                    _script.OnActionCompletedToHideButtons();
                }
            }
        }
        else if (_state == eBUTTON_CALL_STATE.SignIn)
        {
            if (_status == ExternalInterfaceHandler.sInApp_Transcation_Complete)
            {
                if (this.isActiveAndEnabled)
                {
                    for (int i = 0; i < FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)).Length; i++)
                    {
                        ButtonVisibilityForShopAndChangeText _script = ((FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)) as ButtonVisibilityForShopAndChangeText[])[i]);
                        _script.OnActionCompletedToHideButtons();
                    }
                }
            }
        }
        else if ((_state == eBUTTON_CALL_STATE.None || _status.Contains(ExternalInterfaceHandler.sAuthenticatedAteStart)) && this.isActiveAndEnabled)
        {
            for (int i = 0; i < FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)).Length; i++)
            {
                ButtonVisibilityForShopAndChangeText _script = ((FindObjectsOfType(typeof(ButtonVisibilityForShopAndChangeText)) as ButtonVisibilityForShopAndChangeText[])[i]);
                _script.OnActionCompletedToHideButtons();
            }
        }
    }


    /// <summary>
    /// Application.LoadLevel replaces the menu scene, which ends this handler and any of its
    /// pending Invoke calls.
    /// </summary>
    void OnPlayClick()
    {
        GlobalVariables.sSceneToBeLoaded = "TrainSelection";
        Application.LoadLevel("LoadingScene");
    }

    /// <summary>
    /// Timeline for Settings from the click at 0 s: at 0.25 s the menu reverses, at 0.5 s
    /// CallSettingsAfterDelay swaps canvases and moves to camera 1, and at 1.0 s ChangeState
    /// publishes Settings.
    /// </summary>
    void OnSettingsClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;

        _MenuPage.ReverseAll();
        Invoke("CallSettingsAfterDelay", 0.25f);
    }
    void OnSoundClick()
    {
    }
    void CheckForRemoveAdsButtonVisibility()
    {
        if (PlayerPrefs.GetString("NoAdsPurchase") == "Success")
        {
            _NoAdsBtn.enabled = false;
        }
    }

    /// <summary>
    /// Stages Settings in _state rather than publishing it, so input stays locked until the page's
    /// animations have started.
    /// </summary>
    void CallSettingsAfterDelay()
    {
        EnableCanvas(_SettingsPage.gameObject.GetComponent<Canvas>());
        DisableCanvas(_MenuPage.gameObject.GetComponent<Canvas>());

        _state = eMENU_STATE.Settings;
        _cameraScr.ChangeCamera(1);
        _SettingsPage.CallAllAnims();

        Invoke("ChangeState", 0.5f);
    }
    /// <summary>
    /// Publishes whatever _state holds when it fires. If two transitions overlap, the one staged
    /// last wins.
    /// </summary>
    void ChangeState()
    {
        GlobalVariables.mMenuState = _state;
    }
    /// <summary>
    /// Fades the settings images out and reverses the page before the shared return in
    /// CallMenuAfterDelay.
    /// </summary>
    void OnCloseSettings()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        OnCloseSettingsEffect();
        _SettingsPage.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);
    }
    /// <summary>
    /// Shared by closing Settings, closing the Store and closing the exit popup. That is why it
    /// disables both the settings and store canvases whichever page was open.
    /// </summary>
    void CallMenuAfterDelay()
    {
        EnableCanvas(_MenuPage.gameObject.GetComponent<Canvas>());
        DisableCanvas(_SettingsPage.gameObject.GetComponent<Canvas>());
        DisableCanvas(_StorePage.gameObject.GetComponent<Canvas>());

        _state = eMENU_STATE.Menu;
        _cameraScr.ChangeCamera(0);
        _MenuPage.CallAllAnims();
        Invoke("ChangeState", 0.5f);
    }
    /// <summary>
    /// Follows the same 0.25 s, then 0.5 s timing as Settings, ending with Store published.
    /// </summary>
    void OnStoreClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _MenuPage.ReverseAll();

        Invoke("CallStoreAfterDelay", 0.25f);
    }
    void CallStoreAfterDelay()
    {
        EnableCanvas(_StorePage.gameObject.GetComponent<Canvas>());
        DisableCanvas(_MenuPage.gameObject.GetComponent<Canvas>());

        _state = eMENU_STATE.Store;
        _cameraScr.ChangeCamera(1);
        _StorePage.CallAllAnims();



        Invoke("ChangeState", 0.5f);

        // The carousel keeps its last position between visits. This hides Prev only when Next is
        // showing, that is, at the first position.
        if (Next_btn.activeInHierarchy)
        {
            prev_btn.SetActive(false);
        }


    }
    void OnStoreCloseClick()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;

        _StorePage.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);
    }

    /// <summary>
    /// A request with no callback, so nothing on this page changes in response.
    /// </summary>
    void OnLeaderBoardClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowLeaderboard, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }

    void OnSignInClick()
    {
    }
    public void ChangeSignInButtonBasedOnAuthentication()
    {
    }

    void OnAchievementsClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ShowAchievement, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }

    void OnSaveGameClick()
    {
        Debug.Log("Click savegame");


        GSConfig.ShowSavedGames();
    }

    void OnRemoveAdsClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds, string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }

    /// <summary>
    /// The popup animates over the menu without a canvas swap. ExitPageImage.showingMore is set
    /// here and cleared in ExitCloseClick.
    /// </summary>
    void OnShowExitPopUp()
    {
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _MenuPage.ReverseAll();
        ExitPageImage.showingMore = true;
        Invoke("ShowExitPopUpAfterDelay", 0.25f);
    }
    /// <summary>
    /// ChangeState is queued before the animations start and publishes ExitPopUp 0.5 s later.
    /// </summary>
    void ShowExitPopUpAfterDelay()
    {
        _state = eMENU_STATE.ExitPopUp;
        Invoke("ChangeState", 0.5f);
        _ExitPopUp.CallAllAnims();
    }
    /// <summary>
    /// Returns through CallMenuAfterDelay, which replays the menu animations and resets the camera
    /// to 0.
    /// </summary>
    void ExitCloseClick()
    {
        Debug.Log("aaeclick");
        GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
        _ExitPopUp.ReverseAll();
        Invoke("CallMenuAfterDelay", 0.25f);

        ExitPageImage.showingMore = false;
    }
    void OnExitClick()
    {
        ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.Exit, string.Empty, null, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
    }
    /// <summary>
    /// Toggles credits. OnCreditsShow starts the fades now and publishes Settings right away, so
    /// the lock set at the Credits click lasts about 0.25 s. The hard enable switch waits 0.5 s,
    /// matching the fade length.
    /// </summary>
    void OnCreditsButtonClick()
    {
        isCreditsVisible = !isCreditsVisible;
        Invoke("ResetBasedOnCreditsVisibility", 0.5f);
        OnCreditsShow();
    }

    /// <summary>
    /// Fades the settings background and promo button to half alpha after a 0.3 s delay. The fades
    /// finish at 0.8 s, before MakeScale starts the promo pulse at 1 s.
    /// </summary>
    void EffectsOnSettingsClick()
    {
        iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(_CreditsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0.3f, "easetype", iTween.EaseType.linear));


        Invoke("MakeScale", 1f);
    }

    /// <summary>
    /// Ping-pong looping makes the promo button pulse between its current scale and 0.8, repeating
    /// without end.
    /// </summary>
    void MakeScale()
    {
        iTween.ScaleTo(_PromoButton.gameObject, iTween.Hash("x", 0.8f, "y", 0.8, "time", 0.5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
    }

    /// <summary>
    /// Cross-fades between settings and credits. The outgoing images fade at once, while the
    /// incoming ones wait 0.2 s so the two fades overlap less.
    /// </summary>
    void OnCreditsShow()
    {
        GlobalVariables.mMenuState = eMENU_STATE.Settings;
        if (isCreditsVisible)
        {
            iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_CreditsBG.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
        }
        else
        {
            iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.5f, "time", 0.5f, "delay", 0.2f, "easetype", iTween.EaseType.linear));
            iTween.FadeTo(_CreditsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0.0f, "easetype", iTween.EaseType.linear));


        }
    }
    /// <summary>
    /// Fades all three images to zero with no delay, so they are gone before the page finishes
    /// reversing.
    /// </summary>
    void OnCloseSettingsEffect()
    {
        iTween.FadeTo(_SettingsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(_PromoButton.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
        iTween.FadeTo(_CreditsBG.gameObject, iTween.Hash("alpha", 0.0f, "time", 0.5f, "delay", 0f, "easetype", iTween.EaseType.linear));
    }
    /// <summary>
    /// Switches Image.enabled to match the fades. Calling it when Settings opens or closes makes
    /// the fades start from the right set of images.
    /// </summary>
    void ResetBasedOnCreditsVisibility()
    {
        if (isCreditsVisible)
        {
            _SettingsBG.enabled = false;
            _PromoButton.enabled = false;
            _CreditsBG.enabled = true;
        }
        else
        {
            _SettingsBG.enabled = true;
            _PromoButton.enabled = true;
            _CreditsBG.enabled = false;
        }
    }


    void OnPromoCodeClick()
    {
        Debug.Log("Promo Code Click");
    }

    /// <summary>
    /// GetInt returns 0 for a missing key, so a fresh install shows sprite 0.
    /// </summary>
    void onSoundButtonCheck()
    {
        if (PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 1)
        {
            _SoundBtn.sprite = _SoundSpr[1];
        }
        else
        {
            _SoundBtn.sprite = _SoundSpr[0];
        }
    }
    /// <summary>
    /// The first check trusts the GameConfigs2015.CSignIn flag. CheckSignInTexture repeats it 5 s
    /// later against PlayGameServices.isSignedIn().
    /// </summary>
    void checksignindelay()
    {
        Debug.Log("1 is signined g " + GameConfigs2015.CSignIn);

        if (GameConfigs2015.CSignIn)
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[1];
            showSignOutTxt();
        }
        else
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[0];
            showSignInTxt();
        }
        Invoke("CheckSignInTexture", 5);
    }
    /// <summary>
    /// Forces the signed-out look whatever the actual sign-in state is.
    /// </summary>
    public void changeTextures()
    {
        Debug.Log("2 coming from gc----");
        _GPGSSignInBtn.sprite = _GPGSSpr[0];
        showSignInTxt();
    }

    public void CheckSignInTexture()
    {
        Debug.Log("3  Again check " + PlayGameServices.isSignedIn());
        if (PlayGameServices.isSignedIn())
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[1];
            showSignOutTxt();
        }
        else
        {
            _GPGSSignInBtn.sprite = _GPGSSpr[0];
            showSignInTxt();
        }
    }

    /// <summary>
    /// Passes the text to ArabicFixer.Fix from the ArabicSupport library, which prepares Arabic
    /// strings for display in Unity text.
    /// </summary>
    public static string ReverseTxt(string text)
    {
        return ArabicFixer.Fix(text);
    }

    /// <summary>
    /// languageSetup.CurrentlangIndex must be in 0 to 11 to match both arrays; any other index
    /// throws IndexOutOfRangeException.
    /// </summary>
    public void showSignInTxt()
    {
        signnTxt.text = signInTexts[languageSetup.CurrentlangIndex];
    }
    public void showSignOutTxt()
    {
        signnTxt.text = signOutTexts[languageSetup.CurrentlangIndex];
    }

    /// <summary>
    /// Lets other code bring the menu in. The animations start now, camera 0 follows at 1.25 s, and
    /// Menu is published at 1.75 s, the point where presses start working.
    /// </summary>
    public void setToMenuPage()
    {
        _MenuPage.CallAllAnims();
        Invoke("SetStateToMenu", 1.25f);
    }
    void SetStateToMenu()
    {
        _cameraScr.ChangeCamera(0);
        _state = eMENU_STATE.Menu;
        Invoke("ChangeState", 0.5f);
    }
}
