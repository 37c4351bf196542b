/*
 * Drives the train screen through TrainSelectionHandler.OnButtonClick and other host commands. It
 * covers shop purchases through the InAppBilling test switch, the loading screen between scenes,
 * browsing and buying trains, the unlock popup and the free-cash offer. The helpers read objects
 * of the current scene after loads: WaitForScene polls frame by frame, Loading finds the one
 * LoadingPage, and ShopCanvas and FreeCashShown read the shop and free-cash objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class TrainSelectionTests
{
    /// <summary>
    /// Read once, when the test class is first used, from GlobalVariables' key name.
    /// </summary>
    static readonly string Coins = GlobalVariables.sTotalCoinsAvaliable;

    static string Click(string button, double wait = 0)
    {
        return Game.Run("TrainSelectionHandler.OnButtonClick " + button + (wait > 0 ? "\nwait " + wait : ""));
    }

    /// <summary>A new game with that many coins, on the train screen showing train 2 (price 5000).</summary>
    static void OnSecondTrainWithCoins(int coins)
    {
        Game.Start();
        PlayerPrefs.SetInt(Coins, coins);
        Game.ToTrainSelection();
        // Next with a 3 s wait leaves the screen showing train 2.
        Click("Next", 3);
    }

    /// <summary>Runs frames until that scene is loaded and started.</summary>
    static void WaitForScene(string scene)
    {
        // At most 1000 frames of 0.02 s, which is 20 s of game time. One more frame after arrival
        // lets the new scene's scripts start.
        for (int i = 0; i < 1000 && Application.loadedLevelName != scene; i++) Game.Run("wait 0.02");
        Assert.Equal(scene, Application.loadedLevelName);
        Game.Run("wait 0.02");
    }

    static LoadingPage Loading()
    {
        // Single throws if no active LoadingPage, or more than one, is found, since the stub's
        // FindObjectsOfType skips inactive objects.
        return (LoadingPage)Object.FindObjectsOfType(typeof(LoadingPage)).Single();
    }

    static ButtonVisibilityForShopAndChangeText ShopCanvas()
    {
        return GameObject.Find("ShopCanvas").GetComponent<ButtonVisibilityForShopAndChangeText>();
    }

    static bool FreeCashShown()
    {
        // Visibility is read from the parent object of the label, not from the label itself.
        return TrainSelectionHandler.Instance.FreeCashText.transform.parent.gameObject.activeSelf;
    }

    // 3. Store and shop purchases

    [Fact]
    public void UnpaidPurchasesGrantNothingAndReportFailure()
    {
        Game.StartOnTrainSelection();
        Click("Shop", 2);

        // Game.Start set billing to answer unpaid, so all three purchases must fail and grant
        // nothing.
        string output = Click("Buy1") + Click("NoAds") + Click("UnlockAllTrains");

        Assert.Contains("Billing: MiniPack not paid", output);
        Assert.Contains("RemoveAds : InApp_Transaction_Failed", output);
        Assert.Contains("UnlockAllVehicles : InApp_Transaction_Failed", output);
        Assert.Equal(0, PlayerPrefs.GetInt(Coins));
        Assert.False(PlayerPrefs.HasKey("NoAdsPurchase"));
        Assert.Equal("10000000000000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
    }

    [Fact]
    public void PaidCoinPackAddsItsCoinsAndRefreshesTheCoinLabel()
    {
        Game.Start();
        PlayerPrefs.SetInt(Coins, 100);
        Game.ToTrainSelection();
        // Billing switches to paid only after the train screen is reached, just before the shop
        // opens.
        InAppBilling.AnswerPaidForTests(true);
        Click("Shop", 2);

        string output = Click("Buy3") + Game.Run("show");

        Assert.Contains("SuperPack : InApp_Transaction_Complete", output);
        // The stored 100 coins plus the pack give 50100, so the SuperPack is worth 50000 coins.
        Assert.Equal(50100, PlayerPrefs.GetInt(Coins));
        Assert.Contains("_tAvaliableCoinCount: text \"50100\"", output);
    }

    [Fact]
    public void PaidUnlockAllTrainsAndRemoveAdsAreGrantedAndTheirShopButtonsShowPurchased()
    {
        Game.StartOnTrainSelection();
        InAppBilling.AnswerPaidForTests(true);
        Click("Shop", 2);
        Assert.True(ShopCanvas()._NoAdsButton.interactable);

        Click("NoAds");
        Click("UnlockAllTrains");

        Assert.Equal("Success", PlayerPrefs.GetString("NoAdsPurchase"));
        // All twenty train flags are set and the trains counter reads 20.
        Assert.Equal("11111111111111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
        Assert.Equal(20, PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked));
        var shop = ShopCanvas();
        foreach (var bought in new[] { shop._NoAdsButton, shop._UnlockAllTrainsButton })
        {
            Assert.False(bought.interactable);
            Assert.Equal("Purchased", bought.GetComponent<Text>().text);
        }
        // The levels button was not bought, so it stays buyable.
        Assert.True(shop._UnlockAllLevelsButton.interactable);
        Assert.Equal("Buy", shop._UnlockAllLevelsButton.GetComponent<Text>().text);
    }

    [Fact]
    public void UnlockAllBoughtInTheMenuIsWrittenOutByTheTrainScreen()
    {
        Game.Start();
        InAppBilling.AnswerPaidForTests(true);
        // Bought in the menu store: the levels counter is set at once and button 9 is disabled,
        // but the train string is not written yet.
        Game.Run("wait 4\nMenuPageHandler.OnButtonClick Store\nwait 1.5\nMenuPageHandler.OnButtonClick UnlockAllLevelsAndTrains");

        Assert.Equal(GlobalVariables.iTotalLevels, PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels));
        Assert.False(StorePage.instance.BuyBtns[9].GetComponent<Button>().interactable);
        Assert.False(PlayerPrefs.HasKey(GlobalVariables.sTrainsUnlockedString));

        Game.Run("MenuPageHandler.OnButtonClick Close\nwait 1.5");
        Game.ToTrainSelection();
        // Only after a visit to the train screen are all twenty flags written and the achievement
        // unlocked.
        Assert.Equal("11111111111111111111", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
        Assert.Contains(eACHIEVEMENTSTAG.Unlock_AllTrains.ToString(), PlayGameServices.UnlockedAchievements);
    }

    [Fact]
    public void ShopOpensTheStorePageAndCloseReturnsToTheTrains()
    {
        Game.StartOnTrainSelection();
        var screen = TrainSelectionHandler.Instance;

        Click("Shop", 2);
        Assert.Equal(eMENU_STATE.Store, GlobalVariables.mMenuState);
        Assert.True(screen._Shoppage.activeSelf);
        Assert.False(screen._trainselectionpage.activeSelf);

        Click("Close", 2);
        Assert.Equal(eMENU_STATE.TrainSelection, GlobalVariables.mMenuState);
        Assert.False(screen._Shoppage.activeSelf);
        Assert.True(screen._trainselectionpage.activeSelf);
    }

    // 7. Loading screen

    [Fact]
    public void LoadingShowsNoFactTheFirstTimeAndAFactTheSecondTime()
    {
        Game.Start();
        Game.Run("wait 4\nMenuPageHandler.OnButtonClick Play");
        WaitForScene("LoadingScene");
        // Game.Start reset factShowingtime to 0, so the first load shows neither the fact panel
        // nor any fact.
        Assert.False(Loading().Fact_text.transform.parent.gameObject.activeSelf);
        Assert.DoesNotContain(Loading().allFacts, f => f.activeSelf);

        WaitForScene("TrainSelection");
        Game.Run("wait 2");
        Click("Back");
        WaitForScene("LoadingScene");
        Assert.True(Loading().Fact_text.transform.parent.gameObject.activeSelf);
        // On the second load the fact panel shows, with fact 0 since Game.Start reset FactNum.
        Assert.True(Loading().allFacts[0].activeSelf);
    }

    [Fact]
    public void ArabicFactGoesIntoTheLastFactSlot()
    {
        Game.Start();
        Game.Run("wait 4\nlanguageSetup.OnLanguageButtonClick 11");
        LoadingPage.factShowingtime = 1; // this load is one that shows a fact
        Game.Run("MenuPageHandler.OnButtonClick Play");
        WaitForScene("LoadingScene");

        var facts = Loading().allFacts;
        Assert.False(facts[0].activeSelf);
        // The Arabic fact must be in slot 10. Its text must contain characters from U+0600 to
        // U+06FF or from U+FE70 upward, and must not contain the English word.
        Assert.True(facts[10].activeSelf);
        Assert.Contains(facts[10].GetComponent<Text>().text, c => c >= '\u0600' && c <= '\u06FF' || c >= '\uFE70');
        Assert.DoesNotContain("derail", facts[10].GetComponent<Text>().text);
    }

    [Fact]
    public void ProgressBarRisesAndSpinnerShowsUntilTheNextSceneHasLoaded()
    {
        Game.Start();
        Game.Run("wait 4\nMenuPageHandler.OnButtonClick Play");
        WaitForScene("LoadingScene");
        // The slider is a private field read by reflection, so renaming _ProgressBarSlider breaks
        // this test.
        var slider = (Image)typeof(LoadingPage).GetField("_ProgressBarSlider", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Loading());
        var wheel = gameConfigs.mee._asyncLoader.wheel;
        Assert.Equal(0f, slider.fillAmount);

        float highest = 0;
        // At most 500 frames of 0.02 s, 10 s in all. The spinner must be active on every frame
        // spent on the loading scene, and the highest fill is kept.
        for (int i = 0; i < 500 && Application.loadedLevelName == "LoadingScene"; i++)
        {
            Assert.True(wheel.activeSelf);
            highest = Math.Max(highest, slider.fillAmount);
            Game.Run("wait 0.02");
        }

        Assert.Equal("TrainSelection", Application.loadedLevelName);
        Assert.True(highest > 0f, "highest fill " + highest);
        Assert.False(wheel.activeSelf);
    }

    // 8. Train selection

    [Fact]
    public void NextAndPrevShowEachTrainsNameSpecsAndPrice()
    {
        Game.StartOnTrainSelection();
        var screen = TrainSelectionHandler.Instance;

        string shown = Click("Next", 3) + Game.Run("show");
        Assert.Equal("Speedy Blaze", screen.Train_name_txt.text);
        Assert.Equal("STEAM", screen.Train_pType_txt.text);
        Assert.Equal("1970MM", screen.Train_Guage_txt.text);
        Assert.Equal("820KW", screen.Train_pOut_txt.text);
        // The price is shown with a thousands separator; train 1 shows no cost line.
        Assert.Contains("_tTrainCost: text \"5,000\"", shown);

        shown = Click("Prev", 3) + Game.Run("show");
        Assert.Equal("Royal Chugger", screen.Train_name_txt.text);
        Assert.Equal("750KW", screen.Train_pOut_txt.text);
        Assert.DoesNotContain("_tTrainCost: text", shown);
    }

    [Fact]
    public void ExactlyEnoughCoinsBuyTheTrain()
    {
        // Exactly the price of 5000 leaves 0 coins and sets the flag at index 1.
        OnSecondTrainWithCoins(5000);

        string shown = Click("Buy") + Game.Run("show");

        Assert.Equal(0, PlayerPrefs.GetInt(Coins));
        Assert.Equal("11000000000000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
        Assert.Contains("_tAvaliableCoinCount: text \"0\"", shown);
        Assert.DoesNotContain("_tTrainCost: text", shown);
    }

    [Fact]
    public void TooFewCoinsAskBillingAndKeepTheCoins()
    {
        // 4999 is one coin short: the purchase goes to billing, which answers unpaid, so nothing
        // changes.
        OnSecondTrainWithCoins(4999);

        string output = Click("Buy");

        Assert.Contains("Billing: UnlockAllVehicles not paid", output);
        Assert.Equal(4999, PlayerPrefs.GetInt(Coins));
        Assert.Equal("10000000000000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
    }

    [Fact]
    public void PlayLoadsLevelSelectionOnlyForAnUnlockedTrain()
    {
        Game.StartOnTrainSelection();

        // Train 2 is locked, so Play stays on the train screen; after Prev, train 1 loads
        // LevelSelection.
        Click("Next", 3);
        Click("Play", 2);
        Assert.Equal("TrainSelection", Application.loadedLevelName);

        Click("Prev", 3);
        Click("Play", 2);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
    }

    [Fact]
    public void BackReturnsToTheMenuThroughTheLoadingScreen()
    {
        Game.StartOnTrainSelection();

        Click("Back");
        WaitForScene("LoadingScene");
        // While the loading scene shows, its target is the menu scene.
        Assert.Equal("MenuScene", GlobalVariables.sSceneToBeLoaded);
        WaitForScene("MenuScene");
    }

    [Fact]
    public void UnlockPopupShowsOnTheThirdVisitOnly()
    {
        Game.StartOnTrainSelection();
        // Each visit raises the counter: visits 1 and 2 show no popup, and on the third the
        // counter is 3 and the popup opens.
        for (int visit = 1; visit <= 2; visit++)
        {
            Assert.Equal(visit, PlayerPrefs.GetInt("UnlockTrainPopUpCount"));
            Assert.Equal(eMENU_STATE.TrainSelection, GlobalVariables.mMenuState);
            Assert.False(TrainSelectionHandler.Instance._UnlockPopUp.gameObject.activeSelf);
            Click("Back");
            WaitForScene("MenuScene");
            Game.ToTrainSelection();
        }

        Assert.Equal(3, PlayerPrefs.GetInt("UnlockTrainPopUpCount"));
        Assert.Equal(eMENU_STATE.UnlockTrainsPopUp, GlobalVariables.mMenuState);
        Assert.True(TrainSelectionHandler.Instance._UnlockPopUp.gameObject.activeSelf);
    }

    [Fact]
    public void StarsTotalIsTheSumOfTheLevelsStars()
    {
        Game.Start();
        string level = GlobalVariables.sStarsGainedInEachLevel;
        // Levels 1, 2 and iTotalLevels give 3 + 2 + 1 = 6. The entry at iTotalLevels + 1 is not
        // counted, and the stored 99 is replaced.
        PlayerPrefs.SetInt(level + 1, 3);
        PlayerPrefs.SetInt(level + 2, 2);
        PlayerPrefs.SetInt(level + GlobalVariables.iTotalLevels, 1);
        PlayerPrefs.SetInt(level + (GlobalVariables.iTotalLevels + 1), 3);
        PlayerPrefs.SetInt(GlobalVariables.sTotalStarsGained, 99);

        Game.ToTrainSelection();

        Assert.Equal(6, PlayerPrefs.GetInt(GlobalVariables.sTotalStarsGained));
        Assert.Contains("_tAvaliableStarCount: text \"6\"", Game.Run("show"));
    }

    // 9. Free cash

    [Fact]
    public void FreeCashOfferAcceptedOpensTheStoreAndShowsClaim()
    {
        Game.StartOnTrainSelection();
        string game = GameConfigs2015.FreeCashGames[0];

        string offer = Click("freeCash");
        string answer = Game.Run("gameConfigs.OnCustomPopupAnswer Yes");

        // The offer dialog names the coins for FreeCashGames[0].
        Assert.Contains("Dialog [Download Game] Download & get " + GameConfigs2015.FreeCashCoins[0] + " coins free", offer);
        Assert.Equal(game, PlayerPrefs.GetString("IsGameInstalling"));
        Assert.Contains("OpenURL: " + GameConfigs2015.getLinkToUrl(game), answer);
        Assert.Equal("Claim", TrainSelectionHandler.Instance.FreeCashText.text);
    }

    [Fact]
    public void ClaimOnceInstalledPaysAndHidesTheButtonFor24Hours()
    {
        Game.StartOnTrainSelection();
        Click("freeCash");
        // Installs the part of the first free-cash entry before its first '&'.
        Game.Run("gameConfigs.OnCustomPopupAnswer Yes\nPhone.Install " + GameConfigs2015.FreeCashGames[0].Split('&')[0]);

        Click("freeCash");

        Assert.Equal(GameConfigs2015.FreeCashCoins[0], PlayerPrefs.GetInt(Coins));
        Assert.False(PlayerPrefs.HasKey("IsGameInstalling"));
        Assert.False(FreeCashShown());

        // 23 hours after the payout the button stays hidden, and at 25 hours it is back, so the
        // limit lies between the two.
        PlayerPrefs.SetString("FreeCashAddedTime", DateTime.Now.AddHours(-23).ToString());
        Game.Run("TrainSelectionHandler.SetFreeCashProperties");
        Assert.False(FreeCashShown());

        PlayerPrefs.SetString("FreeCashAddedTime", DateTime.Now.AddHours(-25).ToString());
        Game.Run("TrainSelectionHandler.SetFreeCashProperties");
        Assert.True(FreeCashShown());
        Assert.Equal("Free Cash", TrainSelectionHandler.Instance.FreeCashText.text);

        // An index equal to the list's count is past the last game, so the button stays hidden.
        PlayerPrefs.SetInt("CurrentFreeCashGame", GameConfigs2015.FreeCashGames.Count);
        Game.Run("TrainSelectionHandler.SetFreeCashProperties");
        Assert.False(FreeCashShown());
    }

    [Fact]
    public void ClaimWhenNotInstalledAsksAgainAndPaysNothing()
    {
        Game.StartOnTrainSelection();
        Click("freeCash");
        Game.Run("gameConfigs.OnCustomPopupAnswer Yes");

        string output = Click("freeCash");

        // A claim without the install shows the dialog again, pays nothing and keeps the pending
        // game and the button.
        Assert.Contains("Dialog [Claim] Game not installed,Please try again", output);
        Assert.Equal(0, PlayerPrefs.GetInt(Coins));
        Assert.True(PlayerPrefs.HasKey("IsGameInstalling"));
        Assert.True(FreeCashShown());
    }
}
