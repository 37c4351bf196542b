using UnityEngine;

/// <summary>
/// Unlocks Play Games achievements when their condition is met. Kept across scene loads.
/// </summary>
public class AchievementsHandler : MonoBehaviour
{
	public static AchievementsHandler Instance;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void CheckForAchievements(eACHIEVEMENTSTAG tag)
	{
		if (tag == eACHIEVEMENTSTAG.Unlock_AllTrains
			&& PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable)
		{
			PlayGameServices.unlockAchievement(tag.ToString());
		}
	}
}
