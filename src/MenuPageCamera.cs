using UnityEngine;

/// <summary>
/// The menu camera. It opens with a move to the menu view and then hands the menu to
/// MenuPageHandler.setToMenuPage; ChangeCamera moves it between the menu (0) and the settings and
/// store view (1).
/// </summary>
public class MenuPageCamera : MonoBehaviour
{
	public Transform[] _cameraPositions;
	public GameObject _fadePanel;
	public float _openingTime = 2f;

	void Start()
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _cameraPositions[0], "time", _openingTime, "easetype", iTween.EaseType.easeInOutQuart));
		Invoke("OnOpeningDone", _openingTime);
	}

	void OnOpeningDone()
	{
		MenuPageHandler.Instance.setToMenuPage();
	}

	public void ChangeCamera(int view)
	{
		iTween.MoveTo(gameObject, iTween.Hash("position", _cameraPositions[view], "time", 0.5f, "easetype", iTween.EaseType.easeInOutQuart));
	}

	public void FadeToLoading()
	{
		_fadePanel.SetActive(true);
		iTween.FadeTo(_fadePanel, iTween.Hash("alpha", 1f, "time", 0.5f));
	}
}
