/*
 * Shows and hides a spinning, fading-in wheel that persists across scene loads, for use as a
 * loading indicator.
 */
using UnityEngine;

public class AsyncLevelLoadingAnim : MonoBehaviour {

    public GameObject wheel;

	// Use this for initialization
	void Awake () {
        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start () {
	
	}


    public void showme() {

        wheel.SetActive(true);
        // RotateBy counts in whole turns, so the wheel makes 7 turns in 5 seconds, once.
        iTween.RotateBy(wheel, iTween.Hash("z", 7, "time", 5, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none));

        iTween.FadeTo(wheel, iTween.Hash("alpha", 0, "time", 0));
        iTween.FadeTo(wheel, iTween.Hash("alpha", 1f, "time", 1));
    
    }

    public void hideme() {

        wheel.SetActive(false);

    }

    void hidemeNow() {

        wheel.SetActive(false);
    
    }
}
