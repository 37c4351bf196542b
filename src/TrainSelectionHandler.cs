/*
 * Runs the train selection screen. It shows one train at a time from a row of SelectionTrainScript
 * objects, points the camera at it, and swaps the Play or Buy controls and the stat labels
 * depending on whether that train is unlocked. Unlock state lives in PlayerPrefs as a string with
 * one '0' or '1' character per train, kept in step with a separate unlocked count. Button presses
 * arrive in OnButtonClick by name and are routed by the shared GlobalVariables.mMenuState.
 * Transitions park that state at LevelSelection and restore it later through _state and
 * ChangeState, while Invoke delays fix the order of each step. A free-cash flow credits coins once
 * a promoted game is detected as installed.
 */
using ArabicSupport;
using UnityEngine;
using UnityEngine.UI;

public class TrainSelectionHandler : MonoBehaviour {
	/// <summary>
	/// Assigned in Awake, so other scripts can reach this handler; if several instances wake, the
	/// last one assigned is kept.
	/// </summary>
	public static TrainSelectionHandler Instance;
	public bool IsResetData = false;
	public TrainSelectionCamera _cameraScr;
	/// <summary>
	/// Indexed by the zero-based GlobalVariables.i_CurrentTrainSelected, while the unlock and cost
	/// methods take a one-based trainID equal to that index plus one.
	/// </summary>
	public SelectionTrainScript[] _selectionTrainScrs;
	public ButtonAnims _TrainSelectionUI;
	public ButtonAnims _ShopPage;
	public ButtonAnims _sharepop;
	public ButtonAnims _UnlockPopUp;
	public Image _NextButton;
	public Image _PrevButton;
	public Transform _centerPos;
	public Transform _CenterRotatingBase;
	/// <summary>
	/// Cleared whenever the camera or a train is about to move or the shop opens, and set back one
	/// second after SetButtonvisibilityInStart runs.
	/// </summary>
	public bool mb_IsCameraRotationEnable = false;
	/// <summary>
	/// Input gate: OnButtonClick returns at once unless this is ButtonEnabled. Play and Back set it
	/// to Animating just before a scene load, and nothing here sets it back.
	/// </summary>
	public e_TRAINSELECTIONPAGE_sSTATE mState;
	public Text Train_name_txt;
	public Text Train_pType_txt;
	public Text Train_Guage_txt;
	public Text Train_pOut_txt;
	/// <summary>
	/// True only for the first SetButtonvisibilityInStart after Start, so the unlock popup check
	/// runs once per visit; later calls after a train change just show the UI.
	/// </summary>
	private bool isCallFromStart;
	public GameObject _trainselectionpage;
	public GameObject _Shoppage;
	public Text FreeCashText;
	public Text FreeCashText2;
	[SerializeField]
	Image _gPlayButton;
	[SerializeField]
	Image _gBuyButton;
	[SerializeField]
	Text _gBuyText;
	[SerializeField]
	Image _gPriceTag;
	[SerializeField]
	Text _tTrainCost;
	[SerializeField]
	Text _tAvaliableCoinCount;
	[SerializeField]
	Text _tAvaliableStarCount;
	public GameObject _fconnect_btn;
	public GameObject freeCash_btn;
	
	public GameObject contentViewer;
	public GameObject prev_btn;
	public GameObject Next_btn;
	[SerializeField]
	Image _gUnlockAllTrainButton;
	[SerializeField]
	RectTransform _scrollContent;
	/// <summary>
	/// Target menu state that ChangeState copies into GlobalVariables.mMenuState once a delayed
	/// animation has finished.
	/// </summary>
	eMENU_STATE _state;
	[SerializeField]
	Text _AllTrainsText;
	/// <summary>
	/// Train_names, Train_ptype, Train_Guage and Train_pOut are parallel tables read with trainID -
	/// 1 in SetVisibilityOfBuyButton, so they must keep the same length and train order.
	/// </summary>
	string[] Train_names = new string[20]{
		"Royal Chugger",
		"Speedy Blaze",
		"Bullet Breeze",
		"Harrison Trail",
		"Loco Swifter",
		"Ecostar Flite",
		"Smoky Runner",
		"Jetsetter Dream",
		"Flash Track",
		"Classic Trot",
		"Jetsetter Track",
		"Bullet Trail",
		"Harrison Breeze",
		"Royal Blaze",
		"Speedy Chugger",
		"Loco Flite",
		"Ecostar Swifter",
		"Smoky Jetsetter",
		"Runner Loco",
		"Flash Harrison"
	};
	string[] Train_ptype = new string[20]{
		"COAL",
		"STEAM",
		"COAL",
		"STEAM",
		"ELECTRIC",
		"SOLAR",
		"ELECTRIC",
		"SOLAR",
		"ELECTRIC",
		"STEAM",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC",
		"ELECTRIC"
	};
	string[] Train_Guage = new string[20]{
		"1800MM",
		"1970MM",
		"1625MM",
		"1762MM",
		"1824MM",
		"1400MM",
		"1600MM",
		"1700MM",
		"1865MM",
		"1926MM",
		"1800MM",
		"1970MM",
		"1625MM",
		"1762MM",
		"1824MM",
		"1400MM",
		"1600MM",
		"1700MM",
		"1865MM",
		"1926MM"
	};
	string[] Train_pOut = new string[20]{
		"750",
		"820",
		"910",
		"980",
		"1050",
		"1110",
		"1200",
		"1510",
		"1715",
		"1720",
		"1745",
		"1760",
		"1805",
		"1830",
		"1845",
		"1870",
		"1885",
		"1900",
		"1905",
		"1915"
	};

	/// <summary>
	/// Each localised table is indexed by languageSetup.CurrentlangIndex, so all tables must keep
	/// the same twelve-language order. The last entry goes through ReverseTxt so the Arabic text is
	/// shaped for display.
	/// </summary>
	string[] claimTexts = new []{ "Claim", "Réclamation", "Reclamar","Reclamar",
                                "Richiesta", "Vordering", "Получить", "Anspruch", "요청",
                                "要請", "索取", ReverseTxt("إفادة") };

	string[] gameNotInstalledTexts = new []{ "Game not installed,Please try again", "Jeu non installés, Veuillez essayer à nouveau", "Juego no instalado, por favor inténtalo de nuevo",
                                        "O jogo não está instalado, por favor tente de novo", "Gioco non installato, Riprova", "Spel niet geïnstalleerd,probeer het opnieuw",
                                        "Игра не установлена, пожалуйста, попробуйте еще раз", "Spiel nicht installiert,Bitte versuchen Sie es erneut", "게임 설치되지 않았습니다. 다시 해보세요",
                                        "ゲームがインストールされていない、もう一度試してください", "游戏未被安装 请再试一次", ReverseTxt("لم يتم إعداد اللعبة، من فضلك حاول مرة أخرى")};

	/// <summary>
	/// The "***" marker is replaced by the coin amount in GetFreeCash before the popup is shown.
	/// </summary>
	string[] downloadAndGetTexts = new []{ "Download & get *** coins free", "Télécharger et obtient *** pièces gratuites", "Descarga y consigue *** monedas gratis",
                                "Baixar o jogo & obter ***  moedas grátis", "Scarica e ottieni *** monete gratis", "Download & get *** munten",
                                "Скачать игру и получить *** монет бесплатно", "Herunterladen von & um *** Münzen frei", "다운로드&무료로 *** 코인 얻기",
                                "ダウンロード＆無料 *** コインの取得", "下载和获取 *** 免费金币", ReverseTxt("حمل و واحصل على *** عملة مجاناً")};

	string[] downloadGameTexts = new []{ "Download Game", "Télécharger le jeu", "Descargar juego", "Baixar o jogo", "Scarica Gioco", "Download spel", "Скачать игру", "Download Spiel", "게임 다운로드",
                                "ゲームのダウンロード", "下载游戏", ReverseTxt("تحميل اللعبة") };

	string[] yesTexts = new []{ "Yes", "Oui", "Sí", "Sim", "Si", "Ja", "Да", "Ja", "예", "はい", "是", ReverseTxt("نعم")};

	string[] noTexts = new []{ "No", "Non", "No", "Não", "No", "Nr.", "Нет", "Nr.", "아니", "いいえ", "否", ReverseTxt("لا")};

	string[] freeCashTexts = new []{ "Free Cash", "Argent gratuit", "Dinero gratis",
                                "Dinheiro Grátis", "Soldi Gratis", "Gratis Cash", "Бесплатные деньги", "Frei Bargeld", "무료 캐시",
                                "フリー・キャッシュ", "免费现金", ReverseTxt("عملات مجانية")};

	/// <summary>
	/// Set to -1 by OnNextClick and to +1 by OnPrevClick, so i_CurrentTrainSelected + previousTrainOffset
	/// is the train that was shown before the change. For example, moving Next from 4 to 5 gives 5
	/// + -1 = 4.
	/// </summary>
	int previousTrainOffset = 1;

	/// <summary>
	/// Syncs the unlock string and count before any other method reads them, then publishes this
	/// instance and marks the current scene as train selection.
	/// </summary>
	private void Awake()
	{
		CheckAllTrainsUnlocked();
		Instance = this;
		mState = e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled;
		GlobalVariables.mCurrentScene = eCURRENT_SCENE.TrainSelection;
	}
	
	void OnEnable()
	{
		// Subscribed only while enabled, and removed again in OnDisable, so the static event never
		// calls a disabled handler.
		GameConfigs2015.DownloadFreeCashGame+= SetFreeCashProperties;
	}
	
	
	void OnDisable()
	{
		GameConfigs2015.DownloadFreeCashGame-= SetFreeCashProperties;
	}
	void enableCameraRotation()
	{
		mb_IsCameraRotationEnable = true;
	}

	/// <summary>
	/// Unlocks train 2 by rebuilding the unlock string one character at a time with index 1 forced
	/// to '1'. It returns early if that train is already unlocked. Unlike OnUnlockTrain, it leaves
	/// sTotalTrainsUnlocked and the buttons unchanged.
	/// </summary>
	public void OnUnlockSecondTrain()
	{
		// Default state: twenty characters, with only the first train unlocked.
		if (!PlayerPrefs.HasKey (GlobalVariables.sTrainsUnlockedString)) {
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, "10000000000000000000");
		}
		
		string trainsUnlockedStates = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if(trainsUnlockedStates.Substring(1,1) == "1")
		{
			return;
		}
		string trainsUpdatedUnlockStates = string.Empty;
		for (int i = 0; i < trainsUnlockedStates.Length; i++) {
			
			if(i == 1)
			{
				trainsUpdatedUnlockStates+="1";
			}
			else
			{
				trainsUpdatedUnlockStates+= trainsUnlockedStates[i];
			}
		}
		trainsUnlockedStates = trainsUpdatedUnlockStates;
		PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, trainsUnlockedStates);
		
		Debug.Log (" aa :: : " + trainsUnlockedStates);
	}

	

	/// <summary>
	/// Startup order: an optional unlock of train 2, the coin and star labels, the camera on the
	/// current train, the free-cash button, then the popups hidden and the train page shown. The
	/// delayed SetButtonvisibilityInStart runs after all of this.
	/// </summary>
	void Start()
	{
		if(FBLoginButton.fconnected)
		{
			OnUnlockSecondTrain();
		}
		isCallFromStart = true;
		SetCoinAndStarData ();
		SetCameraToCurrentlySelectedTrain ();
		// isCallFromStart is set just above, so this first delayed call runs the unlock popup
		// check instead of only showing the UI.
		Invoke ("SetButtonvisibilityInStart", 1f);
		SetFreeCashProperties();
		
		_UnlockPopUp.gameObject.SetActive (false);
		_sharepop.gameObject.SetActive (false);
		DisablePages (true, false);
	}

	/// <summary>
	/// Sets both pages in one call; with the defaults both are hidden.
	/// </summary>
	void DisablePages(bool trainsele =false, bool Shoppage =false)
	{
		_trainselectionpage.gameObject.SetActive(trainsele);
		_Shoppage.gameObject.SetActive(Shoppage);
	}

	/// <summary>
	/// With a pending install recorded under "IsGameInstalling", this checks that game. If it is
	/// installed, FreeCashCoins at the current game index is added to the saved coins, the index
	/// moves on, the key is cleared, and the claim time is stored for the 24-hour hide. For
	/// example, with index 0, a reward of 500 and 1200 coins saved, the total becomes 1700 and the
	/// index 1. Otherwise a popup is shown.
	/// </summary>
	public void GetFreeCash()
	{
		if(PlayerPrefs.HasKey("IsGameInstalling"))
		{
			Debug.Log("FreeCash b: "+ PlayerPrefs.GetString("IsGameInstalling"));
			// Only the part of the stored value before the first '&' is passed to isGameInstalled;
			// the full value goes to getLinkToUrl for the log below.
			if (gameConfigs.isGameInstalled(PlayerPrefs.GetString("IsGameInstalling").Split('&')[0])) {//Game Installed, Then Add Coins
				Debug.Log("FreeCash c ");
				int freeAddedCoins = GameConfigs2015.FreeCashCoins[PlayerPrefs.GetInt("CurrentFreeCashGame", 0)];
				gameConfigs.mee.jarToast(freeAddedCoins + " coins added successfully");
				
				freeAddedCoins += PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
				PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, freeAddedCoins);
				
				
				int currentGame = PlayerPrefs.GetInt("CurrentFreeCashGame", 0);
				currentGame++;
				PlayerPrefs.SetInt("CurrentFreeCashGame", currentGame);
				
				PlayerPrefs.DeleteKey("IsGameInstalling");
				// SetFreeCashProperties parses this timestamp back to keep the button hidden for
				// 24 hours after a claim.
				PlayerPrefs.SetString("FreeCashAddedTime",System.DateTime.Now.ToString());
				SetCoinAndStarData();
				FreeCashText.transform.parent.gameObject.SetActive(false);
			} else {//Game Not Installed, Then Show Popup
				GameConfigs2015.IsFreeCashPopupOpened = true;
				
				gameConfigs.mee.showCustomPopup(gameNotInstalledTexts[languageSetup.CurrentlangIndex], yesTexts[languageSetup.CurrentlangIndex], noTexts[languageSetup.CurrentlangIndex], claimTexts[languageSetup.CurrentlangIndex], string.Empty);
				
				Debug.Log(gameNotInstalledTexts[languageSetup.CurrentlangIndex] + string.Empty + GameConfigs2015.getLinkToUrl(PlayerPrefs.GetString("IsGameInstalling")));
				
			}
		}
		else
		{
			// No install is pending, so the popup offers the next promoted game, with the marker
			// in the text replaced by its coin reward.
			Debug.Log("FreeCash a ");
			GameConfigs2015.IsFreeCashPopupOpened = true;
			
			string coinValue = GameConfigs2015.FreeCashCoins[PlayerPrefs.GetInt("CurrentFreeCashGame", 0)].ToString();
			
			gameConfigs.mee.showCustomPopup(downloadAndGetTexts[languageSetup.CurrentlangIndex].Replace("***", coinValue), yesTexts[languageSetup.CurrentlangIndex], noTexts[languageSetup.CurrentlangIndex], downloadGameTexts[languageSetup.CurrentlangIndex], string.Empty);
		}
	}

	/// <summary>
	/// Static because the localised text tables above call it from field initializers, which cannot
	/// use instance members; it returns ArabicFixer.Fix of the input.
	/// </summary>
	public static string ReverseTxt(string text)
	{
		return ArabicSupport.ArabicFixer.Fix(text);
	}

	/// <summary>
	/// Sets the free-cash button label and visibility. The label reads "Claim" while an install is
	/// pending and "Free Cash" otherwise. Once every promoted game is claimed the button stays
	/// hidden; until then the 24-hour check runs last, so it decides the final visibility.
	/// </summary>
	public void SetFreeCashProperties()
	{
		// The saved index counts games already claimed, so reaching the list size means none is
		// left. For example, with 3 games and an index of 3, the button is hidden and nothing else
		// runs.
		if (GameConfigs2015.FreeCashGames.Count <= PlayerPrefs.GetInt("CurrentFreeCashGame", 0)) {
			FreeCashText.transform.parent.gameObject.SetActive (false);
			return;
		}
		
		if (PlayerPrefs.HasKey ("IsGameInstalling")) {
			FreeCashText.text = claimTexts[languageSetup.CurrentlangIndex];
		} else {
			FreeCashText.text = freeCashTexts[languageSetup.CurrentlangIndex];
		}
		
		if (PlayerPrefs.HasKey ("FreeCashAddedTime")) {
			// Hours since the last claim: a claim 10 hours ago keeps the button hidden, while one
			// 30 hours ago shows it again.
			if (System.DateTime.Now.Subtract(System.DateTime.Parse( PlayerPrefs.GetString("FreeCashAddedTime"))).TotalHours < 24) {
				FreeCashText.transform.parent.gameObject.SetActive (false);
			}else{
				FreeCashText.transform.parent.gameObject.SetActive (true);
			}
		} else {
			FreeCashText.transform.parent.gameObject.SetActive (true);
		}
	}
	
	
	void CheckForAchievements()
	{
		AchievementsHandler.Instance.CheckForAchievements (eACHIEVEMENTSTAG.Unlock_AllTrains);
	}

	/// <summary>
	/// Runs 1 s after Start and 1.5 s after each train change. It refreshes Prev and Next, shows
	/// the UI or runs the popup check, refreshes Buy or Play for the current train, and turns
	/// camera rotation back on after one more second.
	/// </summary>
	void SetButtonvisibilityInStart()
	{
		SetVisibilityOfButtons ();
		if (isCallFromStart) {
			CheckForUnlockPopUp ();
		} else {
			trainSelectionUIVisibility (true);
		}
		isCallFromStart = false;
		SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);
		Invoke("enableCameraRotation",1f);
	}

	/// <summary>
	/// The same button name can act differently by menu state: "NextStore" changes the train in
	/// TrainSelection but scrolls the shop in Store, and "UnityBackButton" leaves the scene, closes
	/// the shop or closes the popup. Any state not listed, including LevelSelection, ignores all
	/// presses.
	/// </summary>
	public void OnButtonClick(string _btnName)
	{
		if (mState != e_TRAINSELECTIONPAGE_sSTATE.ButtonEnabled)
			return;
		Debug.Log (_btnName + " mstate : " + GlobalVariables.mMenuState);
		switch (GlobalVariables.mMenuState) {
		case eMENU_STATE.TrainSelection:
			if (_btnName == "Next" || _btnName == "NextStore") {
				SoundController.Instance.OnButtonClick ();
				// mMenuState is set to LevelSelection during the transition, which no button case
				// handles. This blocks input until ChangeState restores TrainSelection after the
				// UI animation.
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				OnNextClick ();
			} else if (_btnName == "Prev") {
				SoundController.Instance.OnButtonClick ();
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				OnPrevClick ();
			} else if (_btnName == "PrevStore") {
				SoundController.Instance.OnButtonClick ();
				GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
				OnPrevClick ();
			} else if (_btnName == "freeCash" || _btnName == "Buy5" || _btnName == "Buy6") {
				GetFreeCash();
			} else if (_btnName == "Shop") {
				SoundController.Instance.OnButtonClick ();
				mb_IsCameraRotationEnable = false;
				OnShopClick ();
			} else if (_btnName == "Play") {
				//Check whether train is unlocked or locked and proceed if only unlocked
				if (!CheckWhetherTrainUnlocked(GlobalVariables.i_CurrentTrainSelected + 1))
				{
					return;
				}
				SoundController.Instance.OnButtonClick ();
				// The camera fades first and the scene loads 0.5 s later; mState is set to
				// Animating at once so no other press is handled in between.
				_cameraScr.FadeToLoading ();
				mb_IsCameraRotationEnable = false;
				mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
				Invoke("OnPlayClick",0.5f);
			} else if (_btnName == "Back" || _btnName == "UnityBackButton") {
				SoundController.Instance.OnButtonClick ();
				mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
				_cameraScr.FadeToLoading();
				Invoke("OnBackButtonClick",0.5f);
			}
			else if(_btnName == "Buy")
			{
				SoundController.Instance.OnButtonClick ();
				OnBuyTrainClick();
			}
			else if(_btnName == "UnlockAllTrains")
			{
				SoundController.Instance.OnButtonClick ();
				// CallBackFromInterfaceHandler has an empty body, so nothing on this screen reacts
				// to the result of the request.
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			// Tested outside the else-if chain above, so this runs for "closeShare" in the
			// TrainSelection state; it matches no other name in the chain.
			if (_btnName == "closeShare") {
				if(_sharepop.gameObject.activeInHierarchy)
				{
					Debug.Log(_btnName+" hireerchy");
				}
				Debug.Log(_btnName+"---- hireerchy");
				SoundController.Instance.OnButtonClick ();
				
				_sharepop.gameObject.SetActive(false);
				_UnlockPopUp.gameObject.SetActive(true);
				GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
			}


			break;

		// This state is entered through openpopup, which swaps the unlock popup for the share
		// popup.
		case eMENU_STATE.Sharepop:
			if (_btnName == "closeShare") {
				SoundController.Instance.OnButtonClick ();

				_sharepop.gameObject.SetActive(false);
				Debug.Log("------------------a");
				_UnlockPopUp.gameObject.SetActive(true);
				GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;
			}
			break;
		case eMENU_STATE.Store:
			if (_btnName == "Close" || _btnName == "UnityBackButton") {
				SoundController.Instance.OnButtonClick ();
				OnShopclose ();
			} else if (_btnName == "NextStore") {
				SoundController.Instance.OnButtonClick ();
				// Scrolls the shop content to local x -732 for its second view; "PrevStore"
				// returns it to 254, the same x that OnShopClick resets it to.
				iTween.MoveTo (contentViewer.gameObject, iTween.Hash("x",-732,"islocal",true));
				prev_btn.SetActive (true);
				Next_btn.SetActive (false);
			} else if (_btnName == "PrevStore") {
				SoundController.Instance.OnButtonClick ();
				iTween.MoveTo (contentViewer.gameObject, iTween.Hash("x",254,"islocal",true));
				Next_btn.SetActive (true);
				prev_btn.SetActive(false);
			} else if (_btnName == "Buy1") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MiniPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "Buy2") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.BoosterPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "Buy3") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.SuperPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "Buy4") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.ProPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "Buy5") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.MegaPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "Buy6") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UltraPack,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "NoAds") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.RemoveAds,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "UnlockAllLevels") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevels,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "UnlockAllTrains") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			} else if (_btnName == "UnlockAllLevelsAndTrains") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllLevelsAndVehicles,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}			
			break;
		
		case eMENU_STATE.UnlockTrainsPopUp:
			if (_btnName == "Close" || _btnName == "UnityBackButton") {
				SoundController.Instance.OnButtonClick ();
				CloseUnlockTrainPopUp ();
			} else if (_btnName == "UnlockAllTrains") {
				SoundController.Instance.OnButtonClick ();
				ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles,string.Empty,CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
			}
			break;
		}
	}

	public void CallBackFromInterfaceHandler(eBUTTON_CALL_STATE _state , string _status)
	{
		
	}

	/// <summary>
	/// The star label set here is overwritten right away by StarsCount, which recomputes the total
	/// from the per-level keys.
	/// </summary>
	public void SetCoinAndStarData ()
	{
		_tAvaliableCoinCount.text = "" + PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
		_tAvaliableStarCount.text = "" + PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained);
		StarsCount ();
	}

	public void UpdateCoins()
	{
		_tAvaliableCoinCount.text = "" + PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
	}

	/// <summary>
	/// Refreshes only the coin label, then returns from the share popup to the unlock popup and
	/// restores TrainSelection at once, with no animation delay.
	/// </summary>
	public void SetCoinAndClose()
	{
		Debug.Log("------------------a");
		_tAvaliableCoinCount.text = "" + PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);

		_sharepop.gameObject.SetActive(false);
		_UnlockPopUp.gameObject.SetActive(true);
		GlobalVariables.mMenuState = eMENU_STATE.TrainSelection;

	}
	/// <summary>
	/// Sums the star keys for levels 1 through iTotalLevels and saves the sum as the total. For
	/// example, three levels with 3, 2 and 0 stars give 5. Levels with no key add 0.
	/// </summary>
	private void StarsCount()
	{
		string currentLevelName = GlobalVariables.sStarsGainedInEachLevel + GlobalVariables.iCurrentLevel;
		int currentLvlStarsGained = PlayerPrefs.GetInt (currentLevelName);
		int finalStarsAssigned = 0;
		for (int i = 1; i <= GlobalVariables.iTotalLevels; i++) {
			currentLevelName = GlobalVariables.sStarsGainedInEachLevel + i;
			finalStarsAssigned += PlayerPrefs.GetInt(currentLevelName);
		}
		PlayerPrefs.SetInt (GlobalVariables.sTotalStarsGained, finalStarsAssigned);
		Debug.Log ("Total Stars : " + finalStarsAssigned);
		_tAvaliableStarCount.text = "" +PlayerPrefs.GetInt (GlobalVariables.sTotalStarsGained);
	}

	/// <summary>
	/// Buying uses the real cost from getTrainCost, not the label text. For example, with a cost of
	/// 5000 and 7000 coins, the train is unlocked and 2000 coins are saved. When coins are short,
	/// the unlock-all purchase is requested instead.
	/// </summary>
	void OnBuyTrainClick()
	{
		int currentTrainID = GlobalVariables.i_CurrentTrainSelected + 1;
		int cost = getTrainCost (currentTrainID);
		int availableCoins = PlayerPrefs.GetInt (GlobalVariables.sTotalCoinsAvaliable);
		if (availableCoins >= cost ) {
			availableCoins -= cost;
			OnUnlockTrain (currentTrainID);
			PlayerPrefs.SetInt (GlobalVariables.sTotalCoinsAvaliable, availableCoins);
			SetCoinAndStarData ();
			// The result is discarded; the call still writes the default unlock string if the key
			// is missing.
			CheckWhetherTrainUnlocked (currentTrainID);
			SetVisibilityOfBuyButton (currentTrainID);

			CheckAllTrainsUnlocked();
		} 
		else {
			ExternalInterfaceHandler.Instance.OnExternalCallFromGame(eBUTTON_CALL_STATE.UnlockAllVehicles,string.Empty, CallBackFromInterfaceHandler, eACHIEVEMENTS_STATE.None, eADS_STATE.None);
		}
	}

	/// <summary>
	/// Records the destination for the loading scene, then loads the loading scene by name.
	/// </summary>
	private void OnBackButtonClick()
	{
		GlobalVariables.sSceneToBeLoaded = "MenuScene";
		Application.LoadLevel ("LoadingScene");
	}
	//Functions to manage UI Buttons
	private void trainSelectionUIVisibility(bool isVisible)
	{
		if (isVisible) {
			_TrainSelectionUI.CallAllAnims();
			_state = eMENU_STATE.TrainSelection;
			// Input stays blocked (LevelSelection) for 0.75 s while the UI animates in, then
			// ChangeState applies _state.
			Invoke("ChangeState",0.75f);

		} 
		else {
			_TrainSelectionUI.ReverseAll();
		}
	}
	/// <summary>
	/// Turns off camera rotation, then runs the camera move through Invoke rather than calling it
	/// directly.
	/// </summary>
	void OnButtonClickForTrainChange()
	{
		mb_IsCameraRotationEnable = false;
		Invoke("SetCameraToCurrentlySelectedTrain",0f);
	}

	/// <summary>
	/// Points the camera at the current train's front-view position and engine target, then resets
	/// the trains on either side.
	/// </summary>
	void SetCameraToCurrentlySelectedTrain()
	{
		mb_IsCameraRotationEnable = false;
		_cameraScr.ChangeTrainCamera (_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainFrontViewCameraPos, 
		                                                                   _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].TrainEngineTarget);
		ResetToOriginalPos ();
	}

	/// <summary>
	/// Resets the neighbours of the current index and skips any that would fall off either end.
	/// With 20 trains, index 0 resets 1, index 19 resets 18, and index 5 resets 4 and 6.
	/// </summary>
	void ResetToOriginalPos()
	{
		if (GlobalVariables.i_CurrentTrainSelected > 0 && GlobalVariables.i_CurrentTrainSelected < GlobalVariables.iTotalTrainsAvalaiable - 1) {
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected - 1].ResetToOriginalPos ();
			_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + 1].ResetToOriginalPos ();
		} else if (GlobalVariables.i_CurrentTrainSelected == 0) {
			_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected + 1].ResetToOriginalPos();
		} else if (GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1) {
			_selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected - 1].ResetToOriginalPos();
		}
	}

	/// <summary>
	/// Turns the base to the current train's angle, keeping the x and z angles, then starts moving
	/// that train to the centre.
	/// </summary>
	void setRotatingBaseToProperEntryRotation()
	{
		_CenterRotatingBase.localRotation = Quaternion.Euler (_CenterRotatingBase.localEulerAngles.x, _selectionTrainScrs[GlobalVariables.i_CurrentTrainSelected].mf_AngleForTrain, _CenterRotatingBase.localEulerAngles.z);
		MoveTrainToCenterpart ();
	}

	void MoveTrainToCenterpart()
	{
		GameObject obj = _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected].gameObject;
		// The train moves to _centerPos over 3 s after a 0.25 s delay; parenting and rotation
		// follow by a separate 3 s timer.
		iTween.MoveTo (obj, iTween.Hash ("position", _centerPos, "time", 3f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuart));
		Invoke ("SetParentAndStartRotation", 3f);
	}

	void SetParentAndStartRotation()
	{
		// Parents the train to the rotating base so it turns with it, enables the base rotation,
		// then shows the selection UI.
		_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected].setParent (_CenterRotatingBase);
		_CenterRotatingBase.GetComponent<CenterBaseRotation> ().enabled = true;
		trainSelectionUIVisibility (true);
	}

	/// <summary>
	/// Starts the return chain: the base turns in 1 s, the previous train goes back to its
	/// _startPos, the base is set for the current train 3.1 s later, and the current train moves to
	/// the centre.
	/// </summary>
	void setRotationBaseToTrainProperExitAnimation()
	{
		// Base rotation is stopped first so the component does not keep turning the base while
		// iTween rotates it.
		_CenterRotatingBase.GetComponent<CenterBaseRotation> ().enabled = false;
		// Rotates the base to the angle of the previously shown train (see previousTrainOffset) before
		// moving that train back to its start position.
		iTween.RotateTo (_CenterRotatingBase.gameObject, iTween.Hash ("y", _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].mf_AngleForTrain, "time", 1f, "easetype", iTween.EaseType.easeInOutExpo, "islocal", true));
		Invoke ("MoveTrainToItsPosition", 1f);
	}

	void MoveTrainToItsPosition()
	{
		// Unparented first so the return move is no longer tied to the rotating base.
		_selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].setParent (null);
		GameObject obj = _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + previousTrainOffset].gameObject;
		iTween.MoveTo (obj, iTween.Hash ("position", _selectionTrainScrs [GlobalVariables.i_CurrentTrainSelected + previousTrainOffset]._startPos, "time", 3f, "delay", 0.25f, "easetype", iTween.EaseType.easeInOutQuart));
		Invoke ("setRotatingBaseToProperEntryRotation", 3.1f);
	}

	/// <summary>
	/// Clamps at the first train and returns with no animation. For example, at index 0 the
	/// decrement gives -1, which is reset to 0.
	/// </summary>
	void OnPrevClick()
	{
		GlobalVariables.i_CurrentTrainSelected--;
		if (GlobalVariables.i_CurrentTrainSelected < 0) {
			GlobalVariables.i_CurrentTrainSelected = 0;
			return;
		}
		previousTrainOffset =1;
		OnButtonClickForTrainChange ();
		trainSelectionUIVisibility (false);
		Invoke ("SetButtonvisibilityInStart", 1.5f);
	}

	/// <summary>
	/// Clamps at the last train in the same way: with 20 trains, index 19 becomes 20, is reset to
	/// 19, and the method returns.
	/// </summary>
	void OnNextClick()
	{
		GlobalVariables.i_CurrentTrainSelected++;

		if (GlobalVariables.i_CurrentTrainSelected >= GlobalVariables.iTotalTrainsAvalaiable) {
			GlobalVariables.i_CurrentTrainSelected = GlobalVariables.iTotalTrainsAvalaiable - 1;
			return;
		}
		previousTrainOffset = -1;
		trainSelectionUIVisibility (false);
		Invoke ("SetButtonvisibilityInStart", 1.5f);
		OnButtonClickForTrainChange ();
	}

	/// <summary>
	/// Each button gets both changes: disabling the Image hides its graphic, and clearing
	/// interactable stops presses.
	/// </summary>
	void SetVisibilityOfButtons()
	{
		if (GlobalVariables.i_CurrentTrainSelected == 0) {
			_NextButton.enabled = true;
			_PrevButton.enabled = false;
			_NextButton.gameObject.GetComponent<Button> ().interactable = true;
			_PrevButton.gameObject.GetComponent<Button> ().interactable = false;
		} else if(GlobalVariables.i_CurrentTrainSelected == GlobalVariables.iTotalTrainsAvalaiable - 1) {
			_NextButton.enabled = false;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent<Button> ().interactable = false;
			_PrevButton.gameObject.GetComponent<Button> ().interactable = true;
		} else {
			_NextButton.enabled = true;
			_PrevButton.enabled = true;
			_NextButton.gameObject.GetComponent<Button> ().interactable = true;
			_PrevButton.gameObject.GetComponent<Button> ().interactable = true;
		}
	}

	/// <summary>
	/// Loads the level selection scene; mState is already Animating from the Play press.
	/// </summary>
	void OnPlayClick()
	{
		mState = e_TRAINSELECTIONPAGE_sSTATE.Animating;
		Application.LoadLevel ("LevelSelection");
	}
	/// <summary>
	/// Writes an all-'1' string of iTotalTrainsAvalaiable characters and sets the count to the
	/// total, then refreshes the buttons for the current train and syncs the unlock state.
	/// </summary>
	public void UnlockAllTrains()
	{
		PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		string trainUnlockString = string.Empty;
		for (int i = 0; i < GlobalVariables.iTotalTrainsAvalaiable; i++) {
			trainUnlockString += "1";
		}
		PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, trainUnlockString);

		CheckWhetherTrainUnlocked (GlobalVariables.i_CurrentTrainSelected + 1);
		SetVisibilityOfBuyButton (GlobalVariables.i_CurrentTrainSelected + 1);

		CheckAllTrainsUnlocked();
	}

	/// <summary>
	/// Keeps the two saved forms of unlock state in agreement in both directions: a full string
	/// sets the count to the total, and a full count sets the string to all ones. The literal holds
	/// twenty characters, one per entry in the train tables. It finishes by checking the unlock-all
	/// achievement.
	/// </summary>
	void CheckAllTrainsUnlocked()
	{
		if (PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString) == "11111111111111111111") {
			PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, GlobalVariables.iTotalTrainsAvalaiable);
		}

		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable) {
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, "11111111111111111111");
		}
		CheckForAchievements ();
	}
	/// <summary>
	/// trainID is one-based and must fall within the string length, or Substring throws
	/// ArgumentOutOfRangeException. For example, trainID 3 reads the character at index 2.
	/// </summary>
	public bool CheckWhetherTrainUnlocked(int trainID)
	{
		if (!PlayerPrefs.HasKey (GlobalVariables.sTrainsUnlockedString)) {
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, "10000000000000000000");
		}
		bool isTrainUnlocked = false;

		string trainsUnlockedStates = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if (trainsUnlockedStates.Substring (trainID - 1, 1) == "1") {
			isTrainUnlocked = true;
		}
		return (isTrainUnlocked);
	}

	/// <summary>
	/// Sets the character for trainID to '1' and raises the saved count by one, capped at the
	/// total. For example, "10000000000000000000" with trainID 2 becomes "11000000000000000000". A
	/// train that is already unlocked returns early, so the count is not raised twice.
	/// </summary>
	public void OnUnlockTrain(int trainID)
	{
		if (!PlayerPrefs.HasKey (GlobalVariables.sTrainsUnlockedString)) {
			PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, "10000000000000000000");
		}		

		string trainsUnlockedStates = PlayerPrefs.GetString (GlobalVariables.sTrainsUnlockedString);
		if(trainsUnlockedStates.Substring(trainID-1,1) == "1")
		{
			return;
		}
		string trainsUpdatedUnlockStates = string.Empty;
		for (int i = 0; i < trainsUnlockedStates.Length; i++) {

			if(i == trainID-1)
			{
				trainsUpdatedUnlockStates+="1";
			}
			else
			{
				trainsUpdatedUnlockStates+= trainsUnlockedStates[i];
			}
		}
		trainsUnlockedStates = trainsUpdatedUnlockStates;
		int totalTrainsUnlocked = PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked);
		totalTrainsUnlocked++;
		if (totalTrainsUnlocked > GlobalVariables.iTotalTrainsAvalaiable)
			totalTrainsUnlocked = GlobalVariables.iTotalTrainsAvalaiable;

		Debug.Log (trainsUnlockedStates);

		PlayerPrefs.SetInt (GlobalVariables.sTotalTrainsUnlocked, totalTrainsUnlocked);
		PlayerPrefs.SetString (GlobalVariables.sTrainsUnlockedString, trainsUnlockedStates);
		SetVisibilityOfBuyButton (trainID);
	}
	/// <summary>
	/// Activates the share popup and hides the unlock popup, then sets the Sharepop state so
	/// "closeShare" reverses the swap. The share popup animates 0.5 s later.
	/// </summary>
	void openpopup()
	{

		Debug.Log ("open....");
		_sharepop.gameObject.SetActive (true);
		_UnlockPopUp.gameObject.SetActive(false);
		Invoke ("AnimateSharePopUp", 0.5f);
		GlobalVariables.mMenuState = eMENU_STATE.Sharepop;

	}

	/// <summary>
	/// Locked trains show Buy, the price tag and a price label; unlocked ones show Play with no
	/// price. The price labels are display text with their own digit grouping and are separate from
	/// getTrainCost, which gives the amount actually deducted. An ID outside 1 to 20 leaves the
	/// label empty.
	/// </summary>
	void SetVisibilityOfBuyButton(int trainID) {
		if(!PlayerPrefs.HasKey(GlobalVariables.popupRaised))
		{
			PlayerPrefs.SetString(GlobalVariables.popupRaised,"qwe");
		}

		_fconnect_btn.SetActive(false);
		freeCash_btn.SetActive(true);
		if (CheckWhetherTrainUnlocked (trainID)) {
			_gBuyButton.gameObject.SetActive(false);
			_gBuyButton.enabled = false;
			_gBuyText.enabled = false;
			_gPlayButton.enabled = true;
			_gPriceTag.enabled = false;
			_gPlayButton.gameObject.GetComponent<Button>().interactable = true;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = false;
			_tTrainCost.text = "";
			_sharepop.gameObject.SetActive(false);
		} 
		else {
			_gBuyButton.gameObject.SetActive(true);
			_gBuyButton.enabled = true;
			_gBuyText.enabled = true;
			_gPriceTag.enabled = true;
			_gPlayButton.enabled = false;
			_gPlayButton.gameObject.GetComponent<Button>().interactable = false;
			_gBuyButton.gameObject.GetComponent<Button>().interactable = true;
			string trainCost = string.Empty;
			switch (trainID) {
			case 1:
				trainCost = "";
				break;
			case 2:
				trainCost = "5,000";
				break;
			case 3:
				trainCost = "10,000";
				break;
			case 4:
				trainCost = "15,000";
				break;
			case 5:
				trainCost = "20,000";
				break;
			case 6:
				trainCost = "30,000";
				break;
			case 7:
				trainCost = "45,000";
				break;
			case 8:
				trainCost = "60,000";
				break;
			case 9:
				trainCost = "1,00,000";
				break;
			case 10:
				trainCost = "1,10,000";
				break;
			case 11:
				trainCost = "1,20,000";
				break;
			case 12:
				trainCost = "1,30,000";
				break;
			case 13:
				trainCost = "1,40,000";
				break;
			case 14:
				trainCost = "1,50,000";
				break;
			case 15:
				trainCost = "1,60,000";
				break;
			case 16:
				trainCost = "1,70,000";
				break;
			case 17:
				trainCost = "1,80,000";
				break;
			case 18:
				trainCost = "1,90,000";
				break;
			case 19:
				trainCost = "1,95,000";
				break;
			case 20:
				trainCost = "2,00,000";
				break;
			default:
				break;
			}
			_tTrainCost.text = "" + trainCost;
		}

		// Stat labels use the zero-based table index, so trainID 1 shows the first entry of each
		// table.
		Train_name_txt.text = "" +Train_names [trainID-1];
		Train_pType_txt.text = "" +Train_ptype [trainID-1];
		Train_Guage_txt.text = "" +Train_Guage [trainID-1];
		Train_pOut_txt.text = "" +Train_pOut [trainID-1] + "KW";
		// With 20 trains, unlocking 19 is already enough to hide the unlock-all button; this
		// method never shows it again.
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable - 1) {
			_gUnlockAllTrainButton.gameObject.SetActive(false);
			_gUnlockAllTrainButton.gameObject.GetComponent<Button>().interactable = false;
		}
	}

	/// <summary>
	/// Maps trainID to its cost field in GlobalVariables; any ID outside 1 to 20 returns 0.
	/// </summary>
	int getTrainCost(int trainID)
	{
		int trainCost = 0;
		switch (trainID) {
		case 1:
			trainCost = GlobalVariables.iTrain1Cost;
			break;
		case 2:
			trainCost = GlobalVariables.iTrain2Cost;
			break;
		case 3:
			trainCost = GlobalVariables.iTrain3Cost;
			break;
		case 4:
			trainCost = GlobalVariables.iTrain4Cost;
			break;
		case 5:
			trainCost = GlobalVariables.iTrain5Cost;
			break;
		case 6:
			trainCost = GlobalVariables.iTrain6Cost;
			break;
		case 7:
			trainCost = GlobalVariables.iTrain7Cost;
			break;
		case 8:
			trainCost = GlobalVariables.iTrain8Cost;
			break;
		case 9:
			trainCost = GlobalVariables.iTrain9Cost;
			break;
		case 10:
			trainCost = GlobalVariables.iTrain10Cost;
			break;
		case 11:
			trainCost = GlobalVariables.iTrain11Cost;
			break;
		case 12:
			trainCost = GlobalVariables.iTrain12Cost;
			break;
		case 13:
			trainCost = GlobalVariables.iTrain13Cost;
			break;
		case 14:
			trainCost = GlobalVariables.iTrain14Cost;
			break;
		case 15:
			trainCost = GlobalVariables.iTrain15Cost;
			break;
		case 16:
			trainCost = GlobalVariables.iTrain16Cost;
			break;
		case 17:
			trainCost = GlobalVariables.iTrain17Cost;
			break;
		case 18:
			trainCost = GlobalVariables.iTrain18Cost;
			break;
		case 19:
			trainCost = GlobalVariables.iTrain19Cost;
			break;
		case 20:
			trainCost = GlobalVariables.iTrain20Cost;
			break;
		default:
			break;
		}
		return (trainCost);
	}


	/// <summary>
	/// Shows the shop page, refreshes its buttons when the component is found, and resets the
	/// scroll to its first view at x 254. Input is blocked while the train UI reverses; the shop
	/// animates 0.5 s later and becomes Store 1 s after that.
	/// </summary>
	void OnShopClick()
	{
		DisablePages (false, true);
		ButtonVisibilityForShopAndChangeText _btn = GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();
		if(_btn) {
			_btn.CheckButtonVisibility();
		}
		_scrollContent.anchoredPosition = new Vector2 (254f, _scrollContent.anchoredPosition.y);
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll();
		Invoke ("SetShopSelectionAfterDelay", 0.5f);
		prev_btn.SetActive (false);
		Next_btn.SetActive (true);
	}

	void SetShopSelectionAfterDelay()
	{
		_ShopPage.CallAllAnims();
		_state = eMENU_STATE.Store;

		Invoke ("ChangeState", 1f);
	}

	/// <summary>
	/// The only place here that applies a delayed _state, ending the input block that each
	/// transition starts.
	/// </summary>
	void ChangeState ()
	{
		GlobalVariables.mMenuState = _state;
	}

	/// <summary>
	/// Mirrors OnShopClick: input is blocked and the shop animates out, the train UI animates in
	/// after 0.75 s, and TrainSelection is applied 1 s later.
	/// </summary>
	void OnShopclose()
	{
		DisablePages (true, false);
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_ShopPage.ReverseAll();
		Invoke ("SetTrainSelectionAfterDelay", 0.75f);
		
	}

	void SetTrainSelectionAfterDelay()
	{
		_state = eMENU_STATE.TrainSelection;
		_TrainSelectionUI.CallAllAnims();
		Invoke ("ChangeState", 1f);
	}

	/// <summary>
	/// When every train is already unlocked, this only shows the UI. Otherwise a saved visit
	/// counter rises by one and the unlock popup appears on every third visit: a count going from 2
	/// to 3 shows it, and then again at 6, 9 and so on.
	/// </summary>
	void CheckForUnlockPopUp()
	{
		if (PlayerPrefs.GetInt (GlobalVariables.sTotalTrainsUnlocked) == GlobalVariables.iTotalTrainsAvalaiable) {
			trainSelectionUIVisibility (true);
			return;
		}
		int popUpCount = PlayerPrefs.GetInt ("UnlockTrainPopUpCount");
		popUpCount++;
		PlayerPrefs.SetInt ("UnlockTrainPopUpCount", popUpCount);
		// The UI is shown before the popup check, so ShowUnlockTrainPopUP then reverses the
		// animations it just started.
		trainSelectionUIVisibility (true);
		if (popUpCount % 3 == 0 && popUpCount > 2) {
			ShowUnlockTrainPopUP ();
		}
	}

	/// <summary>
	/// Blocks input and hides the train UI, then opens the popup 0.5 s later.
	/// </summary>
	void ShowUnlockTrainPopUP()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_TrainSelectionUI.ReverseAll();
		Invoke ("callTrainUnlockAfterDelay", 0.5f);
	}

	void callTrainUnlockAfterDelay()
	{
		Debug.Log("------------------------->>> a");
		_state=eMENU_STATE.UnlockTrainsPopUp;
		_UnlockPopUp.gameObject.SetActive(true);
		// The popup object is activated first, then animated after 0.5 s. ChangeState enables its
		// buttons after 1 s.
		Invoke ("AnimateUnlockPopUp", 0.5f);
		Invoke ("ChangeState", 1f);
	}

	/// <summary>
	/// The train UI returns at 0.75 s, and the popup object is turned off at 1 s so its reverse
	/// animation has time to play. TrainSelection is restored about 1.75 s after the close, once
	/// SetTrainSelectionAfterDelay's own 1 s ChangeState runs.
	/// </summary>
	void CloseUnlockTrainPopUp()
	{
		GlobalVariables.mMenuState = eMENU_STATE.LevelSelection;
		_UnlockPopUp.ReverseAll();
		Invoke ("HideUnlockPopUp", 1f);
		Invoke ("SetTrainSelectionAfterDelay", 0.75f);
	}
	void HideUnlockPopUp()
	{
		_UnlockPopUp.gameObject.SetActive(false);
	}

	void AnimateUnlockPopUp()
	{
		_UnlockPopUp.CallAllAnims();
	}
	void AnimateSharePopUp()
	{
		_sharepop.CallAllAnims();
	}


}
