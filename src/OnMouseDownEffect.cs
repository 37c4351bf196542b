/*
 * Gives a clicked object short press feedback by tweening it back from a shrunken, half-faded or
 * slightly lowered state, depending on which of the three flags are set.
 */
using UnityEngine;

public class OnMouseDownEffect : MonoBehaviour {

	bool tweenExist = false;
	public bool scale = false;
	public bool fade= false;
	public bool posY= false;

	void OnMouseDown()
	{
		// A present iTween component means a tween is still running, so the click is ignored and
		// animations do not stack.
		if(GetComponent<iTween>())
			return;

		if(scale == true)
		iTween.ScaleFrom(this.gameObject, iTween.Hash("x", this.gameObject.transform.localScale.x * 0.8f, "y", this.gameObject.transform.localScale.y * 0.8f,"z", 0.5f, "time", 0.5f)); 

		if(fade == true)
		iTween.FadeFrom											(this.gameObject,	iTween.Hash("a",0.5f,"time",0.5f));

		if(posY == true)
		iTween.MoveFrom( this.gameObject, iTween.Hash("y", this.gameObject.transform.localPosition.y - 0.1f , "time", 0.5f));
	}
}
