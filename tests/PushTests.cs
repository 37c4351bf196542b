/*
 * Delivers OneSignal notifications through the host and checks coins, train unlock flags and tags,
 * plus the reminder notifications scheduled when the game is paused. The 0.1 s wait lets the menu
 * scene's scripts start before anything is delivered.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PushTests
{
    [Fact]
    public void PushGivesCoinsAndUnlocksATrain()
    {
        Game.Start();
        string output = Game.Run("wait 0.1\nOneSignal.Deliver bonus false coins=500&train=3");

        Assert.Equal(500, PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable));
        // The string has twenty flags with index 0 set from the start; train=3 sets the flag at
        // index 3.
        Assert.Equal("10010000000000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
        Assert.Contains("Toast: 500 Coins added successfully", output);
    }

    [Fact]
    public void OutOfRangeTrainActiveNotificationAndNoDataGiveNothing()
    {
        Game.Start();
        // The first delivery asks for train 20, one past the last index, 19. The second is
        // delivered with true. The third has no data. None may change anything, so the coin key is
        // never created.
        Game.Run("wait 0.1\nOneSignal.Deliver bonus false train=20\nOneSignal.Deliver bonus true coins=500\nOneSignal.Deliver bonus false");

        Assert.Equal("10000000000000000000", PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString));
        Assert.False(PlayerPrefs.HasKey(GlobalVariables.sTotalCoinsAvaliable));
    }

    [Fact]
    public void TesterTagFollowsTheTesterList()
    {
        Game.Start();
        Game.Run("wait 0.1");
        Assert.Equal("0", OneSignal.Tags["testertimuz"]);
        Assert.Equal(Application.productName, OneSignal.Tags["gamename"]);

        // The device id is the machine name in the stub. The list is static, so it is cleared in
        // finally to keep other tests unaffected.
        GameConfigs2015.TesterDeviceIds.Add(SystemInfo.deviceUniqueIdentifier);
        try
        {
            Game.Start();
            Game.Run("wait 0.1");
        }
        finally
        {
            GameConfigs2015.TesterDeviceIds.Clear();
        }
        Assert.Equal("1", OneSignal.Tags["testertimuz"]);
    }

    [Fact]
    public void GoingToTheBackgroundSchedulesRemindersAndComingBackClearsThem()
    {
        Game.Start();
        Game.Run("gameConfigs.OnApplicationPause true");

        var reminders = Phone.ScheduledNotifications.OrderBy(n => n.Key).ToList();
        // Ordered by id, the delays divided by 86400 seconds per day must be 3, 6, 9, 12 and 15
        // days.
        Assert.Equal(new[] { 3, 6, 9, 12, 15 }, reminders.Select(n => n.Value.seconds / 86400));
        Assert.Equal(5, reminders.Select(n => n.Key).Distinct().Count());
        // Every reminder needs its own id, and the saved counter must be one past the highest id
        // used.
        Assert.Equal(reminders.Last().Key + 1, PlayerPrefs.GetInt("wklyNotificationID"));

        Game.Run("gameConfigs.OnApplicationPause false");
        Assert.Empty(Phone.ScheduledNotifications);
    }
}
