/*
 * Counts gameplay time, pausing whenever the game state leaves GamePlay, and shows it as minutes
 * and seconds.
 */
using UnityEngine;

public class TimerForLevels : MonoBehaviour
{
	public GUIText _text;
	
	private float mf_TimerVal;
	private int sec, min;

	// Update is called once per frame
	void Update () 
	{
		if(GlobalVariables.mGameState != eGAME_STATE.GamePlay)
		{
			return;
		}
		
		mf_TimerVal += Time.deltaTime;

		// Example: 125.7 s gives min 2 and sec 5, shown as "Time - 02 : 05".
		min = Mathf.FloorToInt (mf_TimerVal/60f);
		sec = Mathf.FloorToInt (mf_TimerVal % 60f);
		
		_text.text = "Time - "+ min.ToString("00")+ " : "+sec.ToString("00");
	}
}
