/*
 * Returns LanguageManager's text for a key; the word case argument is not used.
 */
using SmartLocalization;

public static class EntitiesManager {

	public enum WordCase {
		None
	}

	public static string GetLocalizedText (string key, WordCase wordCase)
	{
		return LanguageManager.Instance.GetTextValue (key);
	}
}
