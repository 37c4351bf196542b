using System.Xml;
using ArabicSupport;
using UnityEngine;

/// <summary>
/// The chosen language and its texts, kept across scene loads. CurrentlangIndex runs from 0 to 11 in
/// the order of every label table: English, French, Spanish, Portuguese, Italian, Dutch, Russian,
/// German, Korean, Japanese, Chinese, Arabic. Texts come from Resources/LanguageTexts.xml, images from
/// the language's folder under Resources/Languages.
/// </summary>
public class languageSetup : MonoBehaviour
{
	public static int CurrentlangIndex;
	public static languageSetup langObj;

	public delegate void LanguageChanged();
	public static event LanguageChanged languageSetupEvent;

	public Font[] LanguageFonts;
	public Font buttonsFont;

	static readonly string[] languageCodes = { "en", "fr", "es", "pt", "it", "nl", "ru", "de", "ko", "ja", "zh", "ar" };
	XmlDocument texts;

	/// <summary>One-based language number.</summary>
	public int index { get { return CurrentlangIndex + 1; } }
	public int selectedLanguageIndex { get { return CurrentlangIndex; } }
	public string resLoadPath { get { return "Languages/" + languageCodes[CurrentlangIndex] + "/"; } }

	void Awake()
	{
		langObj = this;
		DontDestroyOnLoad(gameObject);
		CurrentlangIndex = PlayerPrefs.GetInt("CurrentlangIndex", 0);
		texts = new XmlDocument();
		texts.LoadXml(((TextAsset)Resources.Load("LanguageTexts")).text);
	}

	public string getTxtFromXml(string key)
	{
		string text = getTxt(key, CurrentlangIndex);
		// Arabic is fixed a line at a time; "_" marks a line break for setLanguageText.
		return CurrentlangIndex == 11 ? ArabicFixer.Fix(text.Replace('_', '\n')).Replace('\n', '_') : text;
	}

	public string getEnglishTxtFromXml(string key)
	{
		return getTxt(key, 0);
	}

	/// <summary>string.Empty where the key or its language is missing.</summary>
	string getTxt(string key, int language)
	{
		XmlElement entry = texts.SelectSingleNode("texts/text[@key='" + key + "']") as XmlElement;
		return entry == null ? string.Empty : entry.GetAttribute(languageCodes[language]);
	}

	/// <summary>Called by the language buttons of the menu's language panel.</summary>
	public void OnLanguageButtonClick(int language)
	{
		CurrentlangIndex = language;
		PlayerPrefs.SetInt("CurrentlangIndex", language);
		if (languageSetupEvent != null)
		{
			languageSetupEvent();
		}
		if (FBLoginButton.Obj != null)
			FBLoginButton.Obj.changeTexts();
	}
}
