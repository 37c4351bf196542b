/*
 * Checks how AllLevelsData reads level data from the bundled file, or from a file saved at
 * APP_PERSISTENT_PATH, and how TimerForLevels counts. LoadLevelSelection loads the scene directly
 * through EngineHost and waits 0.1 s so the scene's scripts can parse the data.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
    static void LoadLevelSelection()
    {
        EngineHost.LoadScene("LevelSelection");
        Game.Run("wait 0.1");
    }

    [Fact]
    public void BundledFileGivesEachLevelsStopsAndStopTimes()
    {
        Game.Start();
        LoadLevelSelection();

        Assert.True(AllLevelsData.GameIsReadyToplay);
        Assert.Equal(GlobalVariables.iTotalLevels, AllLevelsData.TrainTotalLevels);
        AllLevelsData.GetMyLeveldata(3);
        Assert.Equal(3, AllLevelsData.LevelStops);
        Assert.Equal(new[] { 30, 45, 60 }, AllLevelsData.StopTimes);
        // The three stop times add up to the total: 30 + 45 + 60 = 135.
        Assert.Equal(135, AllLevelsData.TotalMyLevelTime);

        // Asking for the same level again must replace the stop times, not append to them.
        AllLevelsData.GetMyLeveldata(3);
        Assert.Equal(3, AllLevelsData.StopTimes.Count);
    }

    [Fact]
    public void SavedFileIsPreferredAndACorruptOneFallsBackToTheBundledFile()
    {
        Game.Start();
        // Here stationtime "11_22" is split on underscores into the stop times 11 and 22.
        File.WriteAllText(AllLevelsData.APP_PERSISTENT_PATH, "<tsleveldata totallevels=\"1\"><leveldata numStop=\"2\" maxrewards=\"9\" xptoearn=\"8\" themeNum=\"2\" stationtime=\"11_22\" /></tsleveldata>");
        LoadLevelSelection();
        Assert.Equal(1, AllLevelsData.TrainTotalLevels);
        AllLevelsData.GetMyLeveldata(1);
        Assert.Equal(new[] { 11, 22 }, AllLevelsData.StopTimes);
        Assert.Equal(9, AllLevelsData.MaxRewards);

        // The XML is cut off; the test expects a fallback to the bundled file's level count. The
        // file is deleted before the assertion, so it is gone even if the assertion fails.
        File.WriteAllText(AllLevelsData.APP_PERSISTENT_PATH, "<tsleveldata totallevels=");
        LoadLevelSelection();
        File.Delete(AllLevelsData.APP_PERSISTENT_PATH);
        Assert.Equal(GlobalVariables.iTotalLevels, AllLevelsData.TrainTotalLevels);
    }

    [Fact]
    public void LevelTimerRunsOnlyDuringGamePlay()
    {
        Game.Start();
        var timer = new GameObject("Timer").AddComponent<TimerForLevels>();
        timer._text = timer.gameObject.AddComponent<GUIText>();

        Game.Run("wait 1");
        // The text stays null while the game state is not GamePlay.
        Assert.Null(timer._text.text);

        GlobalVariables.mGameState = eGAME_STATE.GamePlay;
        // 62.1 s of play is shown as one minute and two seconds.
        Game.Run("wait 62.1");
        Assert.Equal("Time - 01 : 02", timer._text.text);
    }
}
