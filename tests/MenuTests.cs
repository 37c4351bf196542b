/*
 * Drives the main menu through MenuPageHandler.OnButtonClick commands. It checks menu state,
 * canvases, PlayerPrefs counters, and what the host prints for sounds, toasts, services and URLs.
 * StartOnMenu waits 4 s until the menu takes input, and Press can add a wait so page transitions
 * finish. Save stores a cloud snapshot, clicks savegame and picks that snapshot, in that order, so
 * the snapshot exists when it is picked.
 */
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Ends in a space because the button name follows as the command's argument.
    /// </summary>
    const string Click = "MenuPageHandler.OnButtonClick ";
    const string ClickSound = "Sound: ButtonClick plays";

    /// <summary>A new game with the menu ready for input.</summary>
    static void StartOnMenu()
    {
        Game.Start();
        Game.Run("wait 4");
        Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
    }

    static string Press(string button, float wait = 0)
    {
        // A zero wait adds no wait line. The invariant culture writes a decimal point, for example
        // "wait 1.5", whatever the current culture is.
        return Game.Run(Click + button + (wait > 0 ? "\nwait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture) : ""));
    }

    static string Save(string data)
    {
        return Game.Run("PlayGameServices.StoreSnapshot cloud " + data + "\n" + Click + "savegame\nGPGManager.PickSnapshot cloud");
    }

    static void AssertCounters(int levels, int coins, int trains)
    {
        // The three counters are read from PlayerPrefs under GlobalVariables' key names; a missing
        // key reads as 0.
        Assert.Equal(levels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.Equal(coins, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
        Assert.Equal(trains, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
    }

    [Fact]
    public void PlayGoesThroughTheLoadingSceneToTrainSelection()
    {
        StartOnMenu();

        // After 0.6 s the game is on LoadingScene with TrainSelection as its target; six more
        // seconds reach the train screen.
        Press("Play", 0.6f);
        Assert.Equal("LoadingScene", Application.loadedLevelName);
        Assert.Equal("TrainSelection", GlobalVariables.sSceneToBeLoaded);

        Game.Run("wait 6");
        Assert.Equal("TrainSelection", Application.loadedLevelName);
    }

    [Fact]
    public void SettingsShowsCreditsAndTheBackButtonClosesIt()
    {
        StartOnMenu();

        Press("Settings", 1.5f);
        Assert.Equal(eMENU_STATE.Settings, GlobalVariables.mMenuState);
        Assert.True(MenuPageHandler.Instance._SettingsPage.GetComponent<Canvas>().enabled);
        Assert.False(MenuPageHandler.Instance._MenuPage.GetComponent<Canvas>().enabled);

        // Credits keeps the Settings state and only swaps the backgrounds listed by the host's
        // show command.
        Press("Credits", 1);
        Assert.Equal(eMENU_STATE.Settings, GlobalVariables.mMenuState);
        string shown = Game.Run("show");
        Assert.Contains("_CreditsBG: image", shown);
        Assert.DoesNotContain("_SettingsBG: image", shown);

        Press("UnityBackButton", 1.5f);
        Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
        Assert.True(MenuPageHandler.Instance._MenuPage.GetComponent<Canvas>().enabled);
        Assert.False(MenuPageHandler.Instance._SettingsPage.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void StoreNextAndPrevSwitchItsTwoPages()
    {
        StartOnMenu();
        var menu = MenuPageHandler.Instance;

        Press("Store", 1.5f);
        Assert.Equal(eMENU_STATE.Store, GlobalVariables.mMenuState);
        Assert.True(menu._StorePage.GetComponent<Canvas>().enabled);
        Assert.True(menu.Next_btn.activeSelf);
        Assert.False(menu.prev_btn.activeSelf);

        Press("NextStore", 1);
        Assert.True(menu.prev_btn.activeSelf);
        Assert.False(menu.Next_btn.activeSelf);
        // The last argument is the number of decimal places compared.
        Assert.Equal(-732, menu.contentViewer.transform.localPosition.x, 1);

        Press("PrevStore", 1);
        Assert.True(menu.Next_btn.activeSelf);
        Assert.False(menu.prev_btn.activeSelf);
        Assert.Equal(254, menu.contentViewer.transform.localPosition.x, 1);

        Press("Close", 1.5f);
        Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
        Assert.False(menu._StorePage.GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void BackButtonOpensTheExitPopupWherePlayOnStaysAndExitQuits()
    {
        StartOnMenu();

        Press("UnityBackButton", 1.5f);
        Assert.Equal(eMENU_STATE.ExitPopUp, GlobalVariables.mMenuState);
        Assert.True(ExitPageImage.showingMore);

        // Choosing to play on must not print the quit call, and it must close the popup.
        string output = Press("PlayOn", 1.5f);
        Assert.DoesNotContain("Application.Quit", output);
        Assert.Equal(eMENU_STATE.Menu, GlobalVariables.mMenuState);
        Assert.False(ExitPageImage.showingMore);

        Press("UnityBackButton", 1.5f);
        Assert.Contains("Application.Quit", Press("Exit"));
    }

    [Fact]
    public void ClicksWhilePagesMoveAreIgnored()
    {
        StartOnMenu();

        Press("Settings");
        // Right after the click, with no wait, the state reads LevelSelection while the page
        // moves.
        Assert.Equal(eMENU_STATE.LevelSelection, GlobalVariables.mMenuState);
        // Both clicks come during the move. The test expects no click sound, the Settings page at
        // the end, the store canvas off and no exit popup.
        string output = Press("Store", 0.3f) + Press("UnityBackButton", 1.5f);
        Assert.DoesNotContain(ClickSound, output);
        Assert.Equal(eMENU_STATE.Settings, GlobalVariables.mMenuState);
        Assert.False(MenuPageHandler.Instance._StorePage.GetComponent<Canvas>().enabled);
        Assert.False(ExitPageImage.showingMore);
    }

    [Fact]
    public void SoundsButtonSwitchesSoundOffAndOnWithItsSprite()
    {
        StartOnMenu();
        Press("Settings", 1.5f);
        Assert.Equal("SoundOn", MenuPageHandler.Instance._SoundBtn.sprite.name);

        Press("Sounds");
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
        Assert.Equal("SoundOff", MenuPageHandler.Instance._SoundBtn.sprite.name);

        // This press turns sound back on while it is still off, so it plays no click; the press
        // after it does.
        Assert.DoesNotContain("Sound: ButtonClick", Press("Sounds"));
        Assert.Equal(0, PlayerPrefs.GetInt(GlobalVariables.sSoundsString));
        Assert.Equal("SoundOn", MenuPageHandler.Instance._SoundBtn.sprite.name);

        Assert.Contains(ClickSound, Press("Sounds"));
    }

    [Fact]
    public void SignInSignsInThenOutWithItsLabel()
    {
        StartOnMenu();

        Press("SignIn");
        Assert.True(PlayGameServices.isSignedIn());
        Assert.True(GameConfigs2015.CSignIn);
        Assert.Equal("Sign out", MenuPageHandler.Instance.signnTxt.text);

        Press("SignIn");
        Assert.False(PlayGameServices.isSignedIn());
        Assert.False(GameConfigs2015.CSignIn);
        Assert.Equal("Sign in", MenuPageHandler.Instance.signnTxt.text);
    }

    [Fact]
    public void LeaderboardAndAchievementsShowTheirScreens()
    {
        StartOnMenu();

        Assert.Contains("Play Games: leaderboards screen", Press("Leaderboard"));
        Assert.Contains("Play Games: achievements screen", Press("Achievement"));
    }

    [Fact]
    public void PickedSavedGameIsRestored()
    {
        StartOnMenu();

        // "12_500_3_3212" holds 12 unlocked levels, 500 coins and 3 trains, then one star digit
        // per level from level 0: 3, 2, 1 and 2.
        string output = Save("12_500_3_3212");

        Assert.Contains("Saved games: cloud", output);
        Assert.Contains("Toast: Congratulations", output);
        AssertCounters(12, 500, 3);
        int[] stars = { 3, 2, 1, 2 };
        for (int level = 0; level < stars.Length; level++)
            Assert.Equal(stars[level], PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel + level));

        // A single star digit is enough for a save to be accepted, and it overwrites level 0's
        // stars.
        output = Save("1_300_1_1");                      // a save of one level
        Assert.Contains("Toast: Congratulations", output);
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel + 0));
    }

    [Fact]
    public void SavedGameKeepsHigherCountersOverwritesStarsAndIgnoresShortSaves()
    {
        StartOnMenu();
        PlayerPrefs.SetInt(GlobalVariables.sTotalUnlockedLevels, 20);
        PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, 900);
        PlayerPrefs.SetInt(GlobalVariables.sTotalTrainsUnlocked, 5);
        PlayerPrefs.SetInt(GlobalVariables.sStarsGainedInEachLevel + 0, 3);

        // The saved counters of 12, 500 and 3 are below the stored 20, 900 and 5, so the stored
        // ones stay. Level 0's stars still go from 3 down to 1.
        Save("12_500_3_12");
        AssertCounters(20, 900, 5);
        Assert.Equal(1, PlayerPrefs.GetInt(GlobalVariables.sStarsGainedInEachLevel + 0));

        // A save with only three fields, even with higher counters, must change nothing, log no
        // error and show no toast.
        string output = Save("30_1000_7");
        Assert.DoesNotContain("ERROR", output);
        Assert.DoesNotContain("Toast:", output);
        AssertCounters(20, 900, 5);
    }

    [Fact]
    public void MoreGamesAndPromoOpenTheirPages()
    {
        StartOnMenu();

        Assert.Contains("OpenURL: market://search?q=pub:TrainGame", Press("MoreGames"));
        Press("Settings", 1.5f);
        Assert.Contains("OpenURL: https://play.google.com/redeem", Press("Promo"));
    }

    [Fact]
    public void MenuStartShowsAnInterstitialUnlessAdsWereRemoved()
    {
        Game.Start();
        // The interstitial is printed during the first 4 s, while the menu starts.
        Assert.Contains("Ads: interstitial shown", Game.Run("wait 4"));

        Game.Start();
        // The purchase flag is set after Start, which resets the prefs, and before the menu has
        // started.
        PlayerPrefs.SetString("NoAdsPurchase", "Success");
        Assert.DoesNotContain("Ads: interstitial shown", Game.Run("wait 4"));
    }

    [Fact]
    public void FacebookButtonConnectsThenDisconnects()
    {
        StartOnMenu();
        var button = FBLoginButton.Obj;

        // OnMouseDown is called directly, and one second is allowed for the login to finish.
        Game.Run("FBLoginButton.OnMouseDown\nwait 1");
        Assert.True(FB.IsLoggedIn);
        Assert.Equal("Disconnect", button.LoginText.text);

        Game.Run("FBLoginButton.OnMouseDown\nwait 1");
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("Connect", button.LoginText.text);
    }

    [Fact]
    public void ShareButtonLogsInAndShares()
    {
        StartOnMenu();

        string output = Press("share_btn", 1);

        Assert.True(FB.IsLoggedIn);
        Assert.Contains("Facebook: shared", output);
    }

    [Fact]
    public void ConnectingOnTrainSelectionUnlocksTheSecondTrain()
    {
        Game.StartOnTrainSelection();

        Game.Run("FBLoginButton.OnMouseDown\nwait 1");

        Assert.True(FB.IsLoggedIn);
        // Index 1 of the unlock string is the second train's flag.
        Assert.Equal('1', PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString)[1]);
    }
}
