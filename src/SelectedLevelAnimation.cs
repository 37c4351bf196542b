using UnityEngine;

public class SelectedLevelAnimation : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Public so a UI event or another script can call it; it changes nothing.
	/// </summary>
	public void StartAnimationForSelected ()
	{
	}
}
