using System;
using System.IO;
using Facebook.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a new game through the host, with the services and the game's static state as on a fresh
/// install, and runs host commands while keeping what they print.
/// </summary>
static class Game
{
    public static void Start()
    {
        EngineHost.Reset();
        FB.LogOut();
        PlayGameServices.signOut();
        PlayGameServices.UnlockedAchievements.Clear();
        InAppBilling.AnswerPaidForTests(false);
        Phone.InstalledPackages.Clear();
        Phone.ScheduledNotifications.Clear();
        OneSignal.Tags.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        LoadingPage.factShowingtime = 0;
        LoadingPage.FactNum = 0;
        FBLoginButton.fconnected = false;
        FBMainMenu.IsShareOnLoggedIn = false;
        GameConfigs2015.IsFreeCashPopupOpened = false;
        GameConfigs2015.CSignIn = false;
        GlobalVariables.i_CurrentTrainSelected = 0;
        GlobalVariables.sSceneToBeLoaded = string.Empty;
        GlobalVariables.mGameState = eGAME_STATE.None;
        File.Delete(AllLevelsData.APP_PERSISTENT_PATH);
        Host.Start();
    }

    /// <summary>Runs host commands, one a line; returns what they printed. A script's exception fails the test.</summary>
    public static string Run(string commands, bool errorsExpected = false)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (var line in commands.Split('\n')) Host.Execute(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        if (!errorsExpected && EngineHost.Errors.Count > 0) throw new Exception("A script threw", EngineHost.Errors[0]);
        return output.ToString();
    }

    /// <summary>From a new game to the train screen, ready for input.</summary>
    public static void StartOnTrainSelection()
    {
        Start();
        ToTrainSelection();
    }

    /// <summary>From the menu of a started game to the train screen, ready for input.</summary>
    public static void ToTrainSelection()
    {
        Run("wait 4\nMenuPageHandler.OnButtonClick Play\nwait 6");
        Assert.Equal("TrainSelection", Application.loadedLevelName);
    }
}
