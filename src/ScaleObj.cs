/*
 * Starts a looping iTween scale animation on this object when it starts, from _xx by _yy back to
 * its own scale.
 */
using UnityEngine;
public class ScaleObj : MonoBehaviour
{
	public float _delay;
	public float _xx = 0.9f;
	public float _yy = 0.9f;
	public float _time = 1;
	public iTween.EaseType _easetype = iTween.EaseType.linear;
	public iTween.LoopType _looptype = iTween.LoopType.pingPong;
	void Start ()
	{
		// The delay goes to iTween, so the tween is created now and waits itself.
		iTween.ScaleFrom (gameObject , iTween.Hash("x" , _xx , "y" , _yy , "time" , _time , "delay" , _delay , "easetype" , _easetype , "looptype" , _looptype ));
	}
	void Update ()
	{
	}
}
