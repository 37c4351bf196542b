/*
 * At start, replaces the TextMesh text with the inspector string after ArabicFixer shaping, using
 * the chosen options.
 */
using UnityEngine;
using ArabicSupport;

public class Fix3dTextCS : MonoBehaviour
{
	
	public string text ;
	public bool tashkeel = true ;
	public bool hinduNumbers = true;
	void Start() {
		gameObject.GetComponent<TextMesh>().text = ArabicFixer.Fix(text, tashkeel, hinduNumbers);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
