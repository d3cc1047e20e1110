/*
 * Keeps one ExtInit alive across scene loads and exposes it through the static Instance. At
 * startup it reads the device's system language, switches the localization manager to a matching
 * language code and picks the font from the fonts array that the rest of the game reads.
 */
using UnityEngine;

public class ExtInit : MonoBehaviour {
    static public bool restore = false;
	public TMPro.TextMeshProFont[] fonts;
	[HideInInspector]
	public TMPro.TextMeshProFont font;
	public static ExtInit Instance;
	bool m_productRequestFinished = false;
	static UnityEngine.SocialPlatforms.ILeaderboard m_Leaderboard;
	void Awake()
	{
		// A duplicate is destroyed at once, but this method keeps running, so the language and
		// font selection below still runs for it.
		if (Instance != null && Instance != this)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(this.gameObject);
		}

		SmartLocalization.LanguageManager.SetDontDestroyOnLoad ();
		// French, German, Spanish, Portuguese and every other language use fonts[0]. Chinese,
		// Russian and Japanese use fonts[1], so the array needs at least two entries whenever one
		// of those three languages is active.
		switch (Application.systemLanguage) 
		{
		
		case SystemLanguage.French:
			font=fonts[0];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("fr");
			break;
			case SystemLanguage.German:
			font=fonts[0];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("de");
			break;
			case SystemLanguage.Spanish:
			font=fonts[0];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("es");
			break;
		case SystemLanguage.Portuguese:
			font = fonts[0];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("pt");
			break;
		case SystemLanguage.Chinese:
			font=fonts[1];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("zh-CHT");
			break;
		case SystemLanguage.Russian:
			font=fonts[1];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("ru");
			break;
		case SystemLanguage.Japanese:
			font=fonts[1];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("ja");
			break;
		default:
			font=fonts[0];
			SmartLocalization.LanguageManager.Instance.ChangeLanguage("en");
			break;
		}

	}

}
