using UnityEngine;

public class PingPong : MonoBehaviour {
	public iTween.EaseType effectType;
	public float X = 1.3f;
	public float Y = 1.3f;
	public float time = 0.3f;
	public float delayTime = 0.5f;
	Vector3 startScale;

	void Awake () {
		startScale = transform.localScale;
	}

	void Start () {
	}

	void  OnEnable (){
		Debug.Log("----------- PingPong OnEnable");
		// Runs again after every enable.
		Invoke("startAnim", delayTime);
	}

	void OnDisable (){
		// Stops the pulse and restores the size, so the next enable starts one pulse from it.
		CancelInvoke("startAnim");
		iTween.Stop(gameObject);
		transform.localScale = startScale;
	}

	void startAnim(){
		Debug.Log ("-------- PingPong StartAnim");
		// Multiplies scale by X and Y and back, looping; 1.3 pulses to 130% size.
		iTween.ScaleBy(gameObject,iTween.Hash("x",X,"y",Y,"time",time,"loopType",iTween.LoopType.pingPong,"islocal",true,"easeType",effectType));

	}

}
