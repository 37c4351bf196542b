using System.IO;
using UnityEngine;
using Xunit;

public class LevelDataTests
{
    static void LoadLevelSelection()
    {
        Game.Start();
        EngineHost.LoadScene("LevelSelection");
        Game.Run("wait 0.1");
    }

    [Fact]
    public void BundledFileGivesEachLevelsStopsAndStopTimes()
    {
        LoadLevelSelection();

        Assert.True(AllLevelsData.GameIsReadyToplay);
        Assert.Equal(GlobalVariables.iTotalLevels, AllLevelsData.TrainTotalLevels);
        AllLevelsData.GetMyLeveldata(3);
        Assert.Equal(3, AllLevelsData.LevelStops);
        Assert.Equal(new[] { 30, 45, 60 }, AllLevelsData.StopTimes);
        Assert.Equal(135, AllLevelsData.TotalMyLevelTime);
    }
}
