// Stand-in for NGUI's Localization: the chosen language (kept in PlayerPrefs "Language") among the known languages. The game ships only English text, so that is the one known language.
using System;
using UnityEngine;

public static class Localization
{
	static readonly string[] sLanguages = { "English" };
	static string sLanguage;

	public static string[] knownLanguages { get { return sLanguages; } }

	public static string language
	{
		get
		{
			if (sLanguage == null)
			{
				string saved = PlayerPrefs.GetString("Language", sLanguages[0]);
				sLanguage = Array.IndexOf(sLanguages, saved) >= 0 ? saved : sLanguages[0];
			}
			return sLanguage;
		}
		set
		{
			if (Array.IndexOf(sLanguages, value) < 0 || value == language) return;
			sLanguage = value;
			PlayerPrefs.SetString("Language", value);
		}
	}
}
