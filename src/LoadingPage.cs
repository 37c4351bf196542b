/*
 * Runs a loading screen that waits two seconds, then asynchronously loads the scene named in
 * GlobalVariables.sSceneToBeLoaded. While it loads, Update copies the load's progress onto the
 * slider fill. On entry it hides the plus buttons and may show a train fact. Static counters
 * persist across scene loads: a fact shows only when factShowingtime is odd, which is every second
 * visit when counting from zero. Facts rotate through the English objects at allFacts 0–9, or
 * through the Arabic list, with allFacts[10] reused as the Arabic text holder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ArabicSupport;

public class LoadingPage : MonoBehaviour
{
	/// <summary>
	/// Stays null until loading starts, and Update checks for null before reading progress.
	/// </summary>
	private AsyncOperation _async;
	private bool ChangeScene;
	/// <summary>
	/// Only its parent object is used, as the panel container that is switched on or off.
	/// </summary>
	public Text Fact_text;
	/// <summary>
	/// Indices 0–9 are English fact objects picked by FactNum; index 10 holds a Text that receives
	/// the chosen Arabic string.
	/// </summary>
	public GameObject[] allFacts;
	private float timerVal;
	
	[SerializeField]
	private GUIProgressBar _ProgressBar;
	
	[SerializeField]
	private Image _ProgressBarSlider;

	[SerializeField]
	private bool IsRestMenuAnimation;

	string[] Facts = new string[13] {"It is possible to travel from Portugal to Vietnam solely by train. At 17,000 km, this is the longest train journey in the world",
		"In parts of Cambodia people have made their own trains out of bamboo after regular services stopped running.",
		"The longest train station in England is little over 600 meters long. That’s as large as 6 football fields.",
		"Current speed record for trains is held by French TGV bullet train. He reached the speed of 584km per hour and then braked for 16 kilometers before it managed to stop.",
		"The railroads also gave us standardized time zones.",
		"Today’s bullet trains can top 300 mph.",
		"Ore trains in Sweden traveling down to the coast generate five times the amount of electricity they use, powering nearby towns and the return trip for other trains.",
		"America’s first steam locomotive lost a race to a horse.",
		"Hogwarts Express Train used in the Harry Potter movies is an actually train that runs even today in Scotland.",
		"In Moscow, stray dogs have learned to commute from the suburbs to the city. They reach the city, scavenge for food, then catch the train home in the evening.",
		"Most train horns are based on musical chords.",
		"There is a device known as a derailer. It is used to intentionally derail trains that enter into unauthorized areas.",
		"In 1869, Chinese and Irish laborers working on the Central Pacific Railway managed to lay down 10 miles of tracks in just one day. This accomplishment has not been matched even in modern times."
		};
	
	private float targeTimer = 1;

	/// <summary>
	/// Each entry passes through Reversetxt when the component is created, so the strings are
	/// already shaped when Start reads them.
	/// </summary>
	string[] arabicFacts = new string[9] {
		Reversetxt("في موسكو، لقد تعلمت الكلاب الشاردة أن تذهب بانتظام من ضواحى \nالمدينة إلى المدينة. فهم يصلون إلى المدينة، ويبحثون عن الطعام في جميع \nالأنحاء، ثم يركبون القطار في المساء ليعودوا إلى ديارهم."),
		Reversetxt("المدينة. فهم يصلون إلى المدينة، ويبحثون عن الطعام في جميع\n الأنحاء، ثم يركبون القطار في المساء ليعودوا إلى ديارهم.\0"),
		Reversetxt("معظم أبواق القطارات تعتمد على نغمات موسيقية."),
		Reversetxt("من الممكن السفر من البرتغال إلى فيتنام بالقطار فحسب. بمسافة\n 17,000 كم، وهذه هي أطول رحلة قطار في العالم."),
		Reversetxt("إن أطول محطة قطار في إنجلترا يتجاوز طولها 600 \nمتر بقليل. وهو ما يعادل طول 6 ملاعب كرة قدم."),
		Reversetxt("قطارات الخامات التي تتجه إلى الأسفل نحو الساحل في السويد \nتولد 5 أضعاف ما تستهلك من كهرباء، فتشغل المناطق \nالقريبة من المدن إلى جانب تشغيل رحلات العودة للقطارات الأخرى."),
		Reversetxt("والرقم القياسي لسرعة القطارات يحتفظ به القطار الرصاصة \nالفرنسي TGV. فقد وصل إلى سرعة مقدارها 584 كم/ساعة ثم \nتم كبحه لمسافة 16 كم قبل أن يتمكن من الوقوف."),
		Reversetxt("في عام 1869، تمكن العمال الصينيون والأيرلنديون الذين يعملون\n على سكك حديد وسط المحيط الهادئ من تركيب 10 أميال من السكك \nالحديدية في يوم واحد فقط. وهذا الإنجاز لم يتكرر حتى في العصر الحديث."),
		Reversetxt("و القطارات الرصاصة يمكن لسرعتها اليوم أن تصل إلى 300 ميل / ساعة.")
	};

	/// <summary>
	/// Static, so it counts loading-page visits across scene loads; its parity decides whether a
	/// fact appears.
	/// </summary>
	public static int factShowingtime;

	/// <summary>
	/// Static index of the next fact; it advances after each shown fact and wraps in Start.
	/// </summary>
	public static int FactNum = 0;

	void Awake()
	{
		GameObject go = new GameObject(); 
		iTween.MoveTo(go, iTween.Hash("x", 10, "time", 1.0f)); 
	}

	/// <summary>
	/// Static because the arabicFacts field initializer calls it, and initializers cannot use
	/// instance members.
	/// </summary>
	static string Reversetxt(string s)
	{
		// ArabicFixer converts the text into joined glyph forms in display order so Unity's Text
		// renders it legibly.
		return ArabicFixer.Fix(s);
	}
	
	void Start()
	{
		ChangeScene = false;
		timerVal = 0.0f;
		// The buttons are hidden only when the internet flag is set and the singleton instance
		// exists.
		if(FBMainMenu.IsInternetON && PlusButtonsAPIExample.mee)
		{
			PlusButtonsAPIExample.mee.HideButtons();
		}

		// Starting the load after two seconds keeps the page, and any fact on it, on screen for at
		// least that long.
		Invoke("LoadNextScene", 2.0f);
		// The bar starts empty because Update fills it only once _async exists.
		_ProgressBarSlider.fillAmount = 0.0f;

		if (IsRestMenuAnimation) {
			PlayerPrefs.SetInt ("ISFromLoadingPage", 0);
		} 
		if(gameConfigs.mee)
		{
			gameConfigs.mee.showAsyncLoader();
		}

		// English facts index allFacts directly, so the index wraps from 10 back to 0 and slot 10
		// stays free for Arabic text.
		if(FactNum >= 10)
		{
			FactNum = 0;
		}
		Debug.Log(FactNum + " =======================================");

		// Example: first visit, count 0 is even, so the panel is hidden. Second visit, count 1 is
		// odd, so fact FactNum is shown and FactNum then advances.
		if(factShowingtime%2==0){
			Fact_text.gameObject.transform.parent.gameObject.SetActive (false);
		}else{
			if(languageSetup.CurrentlangIndex == 11)
			{
				// Arabic facts cycle over arabicFacts[0..7].
				if(FactNum >= 8)
				{
					FactNum = 0;
				}
				allFacts[10].SetActive(true);
				allFacts[10].GetComponent<Text>().text = arabicFacts[FactNum];
			}
			else
			{
				allFacts[FactNum].SetActive(true);
			}
			FactNum++;
			Fact_text.gameObject.transform.parent.gameObject.SetActive(true);
		}
		factShowingtime++;
	}
	
	void LoadNextScene()
	{
		StartCoroutine (loadNextSceneAsync());
	}

	IEnumerator loadNextSceneAsync()
	{
		// With no scene name, no load starts, so _async stays null and the bar remains empty.
		if(GlobalVariables.sSceneToBeLoaded == string.Empty)
		{
			yield break;
		}
		
		Debug.Log("load scene : " + GlobalVariables.sSceneToBeLoaded);
		_async = Application.LoadLevelAsync (GlobalVariables.sSceneToBeLoaded);	

		// Lets the new scene activate as soon as loading finishes.
		_async.allowSceneActivation = true;
		yield return _async;
	}
	
	void Update()
	{
		if(ChangeScene == false && _async != null)
		{
			// progress rises from 0 toward 1, which matches fillAmount's 0–1 range.
			_ProgressBarSlider.fillAmount = _async.progress;
		}
	}
}
