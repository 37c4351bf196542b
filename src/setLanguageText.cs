/*
 * Fills a UI Text with the localized string for a key, which defaults to the object's name. It
 * also picks the font and font size for the current language. The text is set in OnEnable, again
 * in Start, and on every language-change event. OnEnable runs before Start, so that first call
 * uses the key before the name default is applied.
 */
using UnityEngine;
using UnityEngine.UI;

public class setLanguageText : MonoBehaviour {

    public string txtAttribute = string.Empty;

    Text txtRef;
    string textFrmXml, englishtextFrmXml;
    public bool isFB_Txt;
    public bool isButton;
    public int txtFontSize;


    void Awake() {

        
    
    
    }

	// Use this for initialization
	void Start () {
        if (txtAttribute.Equals(string.Empty))
        {
            txtAttribute = gameObject.name;
        }
       
        txtRef = GetComponent<Text>();

        setText();
	
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        
        languageSetup.languageSetupEvent += this.languageSetupEventHandler;

        // OnEnable runs before Start on first activation, so the component reference may not be
        // set yet.
        if(txtRef == null){
            txtRef = GetComponent<Text>();
        }

        setText();
    }

    void OnDisable()
    {
        languageSetup.languageSetupEvent -= this.languageSetupEventHandler;

    }

    public void setText() {

        // Facebook texts always use the object name as their key, whatever was set in the
        // inspector.
        if (isFB_Txt)
        {
            txtAttribute = gameObject.name;
        }

        textFrmXml = languageSetup.langObj.getTxtFromXml(txtAttribute.ToLower());
        englishtextFrmXml = languageSetup.langObj.getEnglishTxtFromXml(txtAttribute.ToLower());



        if (txtFontSize > 0 && isButton)
        {                                                   

            // Buttons in language index 6 get a font size 10 smaller than configured.
            if( languageSetup.CurrentlangIndex  == 6  ){

                txtRef.fontSize = txtFontSize-10;
            }else{

                txtRef.fontSize = txtFontSize;
            }

        }
        else if( txtFontSize>0  &&  textFrmXml.Length > englishtextFrmXml.Length ){               
                      
            // Shrinks the size in proportion to the text's length compared with English, plus 5.
            // For example, English 10 characters, translation 20, size 40 gives 20 + 5 = 25.
            int autoFontSize = (englishtextFrmXml.Length*txtFontSize) / textFrmXml.Length;
            

            txtRef.fontSize = autoFontSize+5;

        }else if (txtFontSize > 0 && languageSetup.langObj.selectedLanguageIndex > 5)
        {

            txtRef.fontSize = txtFontSize - 1;
        }

        // An empty translation leaves the text and font untouched, though the font size may
        // already have changed above.
        if (!textFrmXml.Equals(string.Empty))
        {
            // Underscores in the stored string become line breaks, so "Play_Now" shows on two
            // lines.
            string[] textArr = textFrmXml.Split('_');
            
            textFrmXml = textArr[0];

            if (textArr.Length > 1)
            {

                for (int i = 1; i < textArr.Length; i++)
                {

                    textFrmXml = textFrmXml + "\n" + textArr[i];
                }

            }


            // The language index is shifted to 0-based and clamped to the font array, so index 1
            // and below use font 0.
            int fontIndex = Mathf.Clamp(languageSetup.langObj.index - 1, 0, languageSetup.langObj.LanguageFonts.Length - 1);
            if (languageSetup.langObj.index == 1 && isButton)
            {
                
                //buttons use the dedicated buttons font
                txtRef.font = languageSetup.langObj.buttonsFont;

            }else if (languageSetup.langObj.index == 1 && !isButton)
            {
                txtRef.font = languageSetup.langObj.LanguageFonts[fontIndex];
            }
            else
            {
                txtRef.font = languageSetup.langObj.LanguageFonts[fontIndex];
            }

            // These checks override the choice above: indexes 8 to 10 use font 1, and 11 and above
            // use font 2, because the later check wins.
            if (languageSetup.CurrentlangIndex >= 8) {
                txtRef.font = languageSetup.langObj.LanguageFonts[1];
            }
            if (languageSetup.CurrentlangIndex >= 11){
                txtRef.font = languageSetup.langObj.LanguageFonts[2];
            }


            txtRef.text = textFrmXml;
        }
    }

    public void languageSetupEventHandler() {
        setText();
    }
}
