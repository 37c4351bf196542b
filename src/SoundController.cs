using UnityEngine;

/// <summary>
/// Button sounds, kept across scene loads. GlobalVariables.sSoundsString holds 0 for sound on and 1
/// for off.
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;
	public AudioSource _clickSound;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);
		ApplySoundState();
	}

	public void OnButtonClick()
	{
		if (PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 0)
		{
			_clickSound.Play();
		}
	}

	public void ChangeSoundState()
	{
		PlayerPrefs.SetInt(GlobalVariables.sSoundsString, PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 0 ? 1 : 0);
		ApplySoundState();
	}

	void ApplySoundState()
	{
		AudioListener.volume = PlayerPrefs.GetInt(GlobalVariables.sSoundsString) == 0 ? 1 : 0;
	}
}
