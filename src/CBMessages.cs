using UnityEngine;


public class CBMessages : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


    /// <summary>
    /// Called for interstitial ads; does nothing yet.
    /// </summary>
    public void showInterstitial() {

    }
	
}
