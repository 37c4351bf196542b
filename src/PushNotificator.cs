/*
 * Registers the game with the OneSignal push service, tags the device and turns push payloads into
 * rewards, and also schedules local reminder notifications. Start passes HandleNotification to
 * OneSignal as the callback and subscribes to the tester event, which OnDestroy removes again.
 * HandleNotification adds coins and unlocks trains in PlayerPrefs. ShowLocalNotification clears
 * pending local notifications, then schedules a series with random messages and IDs kept in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PushNotificator : MonoBehaviour {

	

    void Start() {
		
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
		
		OneSignal.SendTag("gamename", Application.productName);
		
		OneSignal.EnableVibrate(false);
		OneSignal.EnableInAppAlertNotification(false);
		
		GameConfigs2015.TesterEventIm += imtester;		
    }

    void OnDestroy() {
		GameConfigs2015.TesterEventIm -= imtester;
    }
    
    private string notificationText = "Pushwoosh is not initialized";
	
	private static string localNotifText = "Lives full - Come back to Pastry Mania..!"; 
	private static string[] localNotifList = {"Yummy, Tasty, Delicious Pastries awaits you!",
											"Come back to Pastry Mania and play the next level!",
											 "We miss you @ Pastry Mania",
											"Get ready to conquer Pastry World! Play Now!"};

	
	public static string PushTag = string.Empty;
	private static int wklyNotificationID;
	
	/// <summary>
	/// Sends the tester tag as "1" or "0", so the push service can target testers.
	/// </summary>
	void imtester(bool isTester) {
		if (isTester) {
			Debug.Log("I'm tester..");
			setPushTag("testertimuz","1");
		} else{
			Debug.Log("I'm Not tester..");
			setPushTag("testertimuz","0");
			
		}
	}
	
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
		
		print("GameControllerExample:HandleNotification:message" + message);
		
		// Rewards are applied only when the payload has data and isActive is false.
		if (additionalData != null && !isActive) {
		
			if (additionalData.ContainsKey("coins")) {			
				
								// A value that is not an integer makes int.Parse throw, so no
								// coins are added.
								int earnedCoins = int.Parse(additionalData["coins"].ToString());
				
								int coinstotal = PlayerPrefs.GetInt(GlobalVariables.sTotalCoinsAvaliable);
				
								coinstotal += earnedCoins;

				PlayerPrefs.SetInt(GlobalVariables.sTotalCoinsAvaliable, coinstotal);
				
				gameConfigs.mee.jarToast("" + additionalData["coins"]+ " Coins added successfully..");				
							
							}
						
						   
			if (additionalData.ContainsKey("train")) {			
				
				int trainId = int.Parse(additionalData["train"].ToString());
				
					// Each character flags one train; the default unlocks only train 0. For
					// trainId 3, "1000…" becomes "1001…". An out-of-range id saves the string
					// unchanged.
					var trains = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString,"10000000000000000000");
					var updatedTrains = trains;
					if (trainId >= 0 && trainId < trains.Length) {
						updatedTrains = trains.Remove(trainId,1).Insert(trainId,"1");
					}
				
				PlayerPrefs.SetString(GlobalVariables.sTrainsUnlockedString, updatedTrains);
								
								
								string pData = PlayerPrefs.GetString(GlobalVariables.sTrainsUnlockedString);
								
								Debug.Log("trains push data " + pData);
								                                
							}
			
			
		} else {
			Debug.Log("Push Opened=additiondataw=" + additionalData + " isActive=" + isActive);
		}
	}
	
	public static void setPushTag(string key,string value) {
		OneSignal.SendTag(key, value);
	}    
	
	
	public static void ShowLocalNotification(int seconds) {
		
		ClearLocalNotifications();
		
		// Schedules five reminders, at 3, 6, 9, 12 and 15 days; for i = 1 that is 3*24*60*60 =
		// 259200 seconds.
		for (int i=1; i<6; i++) {
		ShowWeeklyNotification(i*3*24*60*60);
		}
	}

	public static void ClearLocalNotifications() {
		Phone.CancelAllNotifications();
	}
	
	public static void ShowWeeklyNotification(int seconds) {
		
		var rnd = UnityEngine.Random.Range(0,localNotifList.Length);
		
		
		Debug.Log("----wklyNotification rnd::" + rnd);
		
		
		// Restoring the last ID keeps IDs rising across sessions; without the key the count starts
		// at 0.
		if (PlayerPrefs.HasKey("wklyNotificationID")) {
			wklyNotificationID = PlayerPrefs.GetInt("wklyNotificationID");
		}
		
		Phone.ScheduleNotification(wklyNotificationID, seconds, localNotifList[rnd]);
		PlayerPrefs.SetInt("wklyNotificationID", ++wklyNotificationID);
	}
  
}
