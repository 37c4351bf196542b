using UnityEngine;

/// <summary>
/// One page's buttons: CallAllAnims scales them in, ReverseAll scales them out.
/// </summary>
public class ButtonAnims : MonoBehaviour
{
	public GameObject[] _buttons;
	public float _time = 0.25f;

	public void CallAllAnims()
	{
		foreach (GameObject button in _buttons)
		{
			iTween.Stop(button);
			iTween.ScaleTo(button, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "time", _time, "easetype", iTween.EaseType.easeInOutExpo));
		}
	}

	public void ReverseAll()
	{
		foreach (GameObject button in _buttons)
		{
			iTween.Stop(button);
			iTween.ScaleTo(button, iTween.Hash("x", 0f, "y", 0f, "z", 0f, "time", _time, "easetype", iTween.EaseType.easeInOutExpo));
		}
	}
}
