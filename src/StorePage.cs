/*
 * Draws attention to store buttons. Three seconds after the page is enabled, it picks up to two
 * different interactable buttons from BuyBtns at random and pulses their scale. Disabling the page
 * stops every button's tween and resets its scale.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class StorePage : MonoBehaviour {
	public GameObject[] BuyBtns;
	public static StorePage instance;
	public List<GameObject> RemButBtns = new List<GameObject>();
	public int randomIndex ; 
	public int randomIndex2 ; 

	void Awake ()
	{
		instance = this;
	}
	public void OnEnable ()
	{
		Debug.Log ("----------------- OnEnable");
		// If the page is enabled twice within three seconds, the first run's CancelInvoke drops
		// the other pending call.
		Invoke ("AnimateAnyBuyBtn" , 3);
	}
	public void AnimateAnyBuyBtn ()
	{
		CancelInvoke ("AnimateAnyBuyBtn");
		Debug.Log ("----------------- AnimateAnyBuyBtn");
		// Rebuilt on each run so that buttons which are no longer interactable are skipped.
		RemButBtns.Clear ();
		for(int i =0 ; i < BuyBtns.Length ; i++)
		{
			if(BuyBtns[i].GetComponent<Button> ().interactable == true)
			{
				RemButBtns.Add(BuyBtns[i]);
			}
		}
		if(RemButBtns.Count > 0)
		{
			// The integer Range excludes its max, so a Count of 3 yields 0, 1 or 2.
			randomIndex = Random.Range(0 , RemButBtns.Count);
			
			if(RemButBtns.Count > 0)
			{
				Debug.Log("Anim Obj1 randomIndex="+randomIndex+":: name="+RemButBtns[randomIndex].name);
				
				iTween.ScaleFrom(RemButBtns[randomIndex] , iTween.Hash("x" ,0.9f , "y" , 0.9f , "time" , 0.4f , "delay" ,0, "easetype" , iTween.EaseType.linear , "looptype" , iTween.LoopType.pingPong ));
			}
			
			// With one enabled button, randomIndex2 equals randomIndex and no second tween starts.
			GetRandomIndex();
			Debug.Log("Anim Obj2 randomIndex2="+randomIndex2+"::name="+RemButBtns[randomIndex2].name);
			if(randomIndex2 != randomIndex)
				iTween.ScaleFrom(RemButBtns[randomIndex2] , iTween.Hash("x" ,0.9f , "y" , 0.9f , "time" , 0.4f , "delay" ,0, "easetype" , iTween.EaseType.linear , "looptype" , iTween.LoopType.pingPong ));
		}
	}
	/// <summary>
	/// Redraws until the index differs from randomIndex, and gives up at once when only one
	/// candidate exists.
	/// </summary>
	void GetRandomIndex ()
	{
		randomIndex2 = Random.Range(0 , RemButBtns.Count);
		if(randomIndex2 == randomIndex)
		{
			if(RemButBtns.Count >1)
				GetRandomIndex();
		}
	}
	void OnDisable ()
	{
		for(int i =0 ; i < BuyBtns.Length ; i++)
		{
			// Stopped before the reset, so a running tween cannot overwrite the scale.
			iTween.Stop(BuyBtns[i]);
			BuyBtns[i].transform.localScale = Vector3.one;
		}
	}
}
