// Stand-in for the localisation package (not the package): switching the language keeps the chosen
// code in PlayerPrefs.
using UnityEngine;

public enum LanguageCode { EN, ZH }

public static class Language
{
	public static void SwitchLanguage(LanguageCode code)
	{
		PlayerPrefs.SetString("Language", code.ToString());
		PlayerPrefs.Save();
	}
}
