using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The shop's one-time products. A product already bought gets a button that cannot be pressed and
/// reads as bought; the packs of coins can always be bought again.
/// </summary>
public class ButtonVisibilityForShopAndChangeText : MonoBehaviour
{
	public Button _NoAdsButton;
	public Button _UnlockAllLevelsButton;
	public Button _UnlockAllTrainsButton;
	public Button _UnlockAllLevelsAndTrainsButton;
	public string _boughtText = "Purchased";

	void Start()
	{
		CheckButtonVisibility();
	}

	public void CheckButtonVisibility()
	{
		bool noAds = PlayerPrefs.GetString("NoAdsPurchase") == "Success";
		bool allLevels = PlayerPrefs.GetInt(GlobalVariables.sTotalUnlockedLevels, 1) >= GlobalVariables.iTotalLevels;
		bool allTrains = PlayerPrefs.GetInt(GlobalVariables.sTotalTrainsUnlocked) >= GlobalVariables.iTotalTrainsAvalaiable;
		ShowBought(_NoAdsButton, noAds);
		ShowBought(_UnlockAllLevelsButton, allLevels);
		ShowBought(_UnlockAllTrainsButton, allTrains);
		ShowBought(_UnlockAllLevelsAndTrainsButton, allLevels && allTrains);
	}

	public void OnActionCompletedToHideButtons()
	{
		CheckButtonVisibility();
	}

	void ShowBought(Button button, bool bought)
	{
		if (!bought)
		{
			return;
		}
		button.interactable = false;
		Text label = button.GetComponent<Text>();
		if (label)
		{
			label.text = _boughtText;
		}
	}
}
