using UnityEngine;


public class CBMessages : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}


    /// <summary>
    /// Called for interstitial ads; shows one through the ad service.
    /// </summary>
    public void showInterstitial() {
        InterstitialAds.Show();
    }
	
}
