/*
 * Loads localized UI text from JSON text assets under Resources/i18n into two dictionaries:
 * English as the fallback, plus one more chosen from Account.Language. GetString looks a key up in
 * the chosen language first, then in English, and finally returns the key itself, so a missing
 * entry shows its key instead of failing.
 */
using System.Collections.Generic;
using System.IO;

public static class I18n {
	static private Dictionary<string, string> defaultTextDict;
	static private Dictionary<string, string> textDict;
	/// <summary>
	/// Filled in the static constructor with five languages. It is separate from the mapping in
	/// LoadSecondLanguage, which also sends Ukrainian and Belarusian to the Russian file.
	/// </summary>
	static public List<UnityEngine.SystemLanguage> allowedLanguages;

	 static I18n()
	{
		allowedLanguages = new List<UnityEngine.SystemLanguage>();
		allowedLanguages.Add(UnityEngine.SystemLanguage.English);
		allowedLanguages.Add(UnityEngine.SystemLanguage.Spanish);
		allowedLanguages.Add(UnityEngine.SystemLanguage.French);
		allowedLanguages.Add(UnityEngine.SystemLanguage.Russian);
		allowedLanguages.Add(UnityEngine.SystemLanguage.Portuguese);
	}

	static public void LoadText()
	{
		defaultTextDict = new Dictionary<string, string>();
		var d = UnityEngine.Resources.Load("i18n/en", typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
		if(d != null)
		{
			StringReader reader = new StringReader(d.text);
			if (reader != null)
			{
				string str = reader.ReadToEnd();
				OnePF.JSON js = new OnePF.JSON();
				js.serialized = str;
				foreach (var kvp in js.fields)
				{
					defaultTextDict.Add(kvp.Key, kvp.Value.ToString());
				}
			}
		}
		LoadSecondLanguage();
	}

	 static public void LoadSecondLanguage()
	{
		string fileName = string.Empty;
		// This dictionary is rebuilt on each call, so calling again after Account.Language changes
		// swaps the second language while English stays loaded. Any unmapped language leaves it
		// empty, and every lookup then falls back to English.
		textDict = new Dictionary<string, string>();
		if (Account.Language == UnityEngine.SystemLanguage.Russian
			|| Account.Language == UnityEngine.SystemLanguage.Ukrainian
			|| Account.Language == UnityEngine.SystemLanguage.Belarusian)
		{
			fileName = "i18n/rus";
		}
		else if (Account.Language == UnityEngine.SystemLanguage.Spanish)
		{
			fileName = "i18n/es";
		} else if(Account.Language == UnityEngine.SystemLanguage.French)
		{
			fileName = "i18n/fr";
		} else if(Account.Language == UnityEngine.SystemLanguage.Portuguese)
		{
			fileName = "i18n/pt-br";
		}

		if(fileName != string.Empty)
		{
			var d = UnityEngine.Resources.Load(fileName, typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
			if(d != null)
			{
				StringReader reader = new StringReader(d.text);
				if (reader != null)
				{
					string str = reader.ReadToEnd();
					OnePF.JSON js = new OnePF.JSON();
					js.serialized = str;
					foreach (var kvp in js.fields)
					{
						textDict.Add(kvp.Key, kvp.Value.ToString());
					}
				}
			}
		}
	}
	static private bool isLoaded = false;
	static public string GetString(string key)
	{
		if(!isLoaded)
		{
			LoadText();
		}

		string str = string.Empty;
		// For string values, TryGetValue sets str to null on a miss, and that null is what the
		// checks below test.
		textDict.TryGetValue(key, out str);
		if(str == null)
		defaultTextDict.TryGetValue(key, out str);
		if(str == null)
			str = key;
		return str;
	}
}
