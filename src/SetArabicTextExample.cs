/*
 * Shows the inspector text in a UI Text, both raw and after ArabicFixer with both options off.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;


public class SetArabicTextExample : MonoBehaviour {
	public string text;
	
	void Start () {
		GetComponent<Text>().text = "This sentence (wrong display):\n" + text + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(text, false, false);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
