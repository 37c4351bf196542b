/*
 * Shows a sprite loaded from the current language's resource folder, reloading it on enable and
 * whenever the language changes.
 */
using UnityEngine;

public class setLanguageImg : MonoBehaviour {

    public string imgName;

    Sprite loadedSprite;

	// Use this for initialization
	void Awake () {
        // An empty name falls back to the object's name; Awake runs before OnEnable, so the first
        // load already uses it.
        if (imgName.Equals(string.Empty)) {
            imgName = gameObject.name;
        }        
	}

    void Start() {
        setImage();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {        
        // Subscribing only while enabled means inactive objects skip language changes, and
        // OnEnable reloads them instead.
        languageSetup.languageSetupEvent += this.languageSetupEventHandler;
        setImage();
    }

    void OnDisable()
    {
        languageSetup.languageSetupEvent -= this.languageSetupEventHandler;
    }

    void setImage()
    {
        loadedSprite = Resources.Load<Sprite>(languageSetup.langObj.resLoadPath + imgName);
        gameObject.GetComponent<SpriteRenderer>().sprite = loadedSprite;
   
    }

    public void languageSetupEventHandler() {

        setImage();
    }
}
