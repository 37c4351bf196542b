/*
 * At start, replaces the GUIText text with the inspector string after ArabicFixer shaping, using
 * the chosen options.
 */
using UnityEngine;
using ArabicSupport;

public class FixGUITextCS : MonoBehaviour
	{
	
	public string text ;
	public bool tashkeel = true ;
	public bool hinduNumbers = true;
	
	void Start() {
		gameObject.GetComponent<GUIText>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
