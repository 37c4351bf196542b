/*
 * Runs the same looping scale-from tween as ScaleObj, but waits _delay seconds through Invoke
 * before creating it, so no tween exists during the wait.
 */
using UnityEngine;
public class ScaleObjDelay : MonoBehaviour
{
	public float _delay;
	public float _xx = 0.9f;
	public float _yy = 0.9f;
	public float _time = 1;
	public iTween.EaseType _easetype = iTween.EaseType.linear;
	public iTween.LoopType _looptype = iTween.LoopType.pingPong;
	void Start ()
	{
		Invoke ("StartAnim" , _delay);
	}
	void StartAnim ()
	{
		// No delay key here, because Invoke has already waited.
		iTween.ScaleFrom (gameObject , iTween.Hash("x" , _xx , "y" , _yy , "time" , _time ,  "easetype" , _easetype , "looptype" , _looptype ));
	}
	void Update ()
	{
	}
}
