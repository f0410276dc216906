/*
 * Device helpers: the language code the localization uses for the device language, whether the
 * device is set up for mainland China, and the advertising identifier, empty where the device
 * gives none.
 */
using System;
using UnityEngine;

public static class UnityUtil
{
	private static string advertisingIdentifier = string.Empty;

	public static string GetLanguageCode(bool _upperCase)
	{
		string code;
		switch (Application.systemLanguage)
		{
			case SystemLanguage.Korean: code = "ko"; break;
			case SystemLanguage.Japanese: code = "ja"; break;
			case SystemLanguage.Chinese:
			case SystemLanguage.ChineseSimplified: code = "zh-cn"; break;
			case SystemLanguage.ChineseTraditional: code = "zh-tw"; break;
			case SystemLanguage.German: code = "de"; break;
			case SystemLanguage.French: code = "fr"; break;
			case SystemLanguage.Spanish: code = "es"; break;
			case SystemLanguage.Italian: code = "it"; break;
			case SystemLanguage.Portuguese: code = "pt"; break;
			case SystemLanguage.Russian: code = "ru"; break;
			case SystemLanguage.Thai: code = "th"; break;
			case SystemLanguage.Indonesian: code = "id"; break;
			case SystemLanguage.Vietnamese: code = "vi"; break;
			case SystemLanguage.Turkish: code = "tr"; break;
			default: code = "en"; break;
		}
		return _upperCase ? code.ToUpperInvariant() : code;
	}

	public static bool IsChina()
	{
		return GetLanguageCode(false) == "zh-cn";
	}

	public static string GetAdvertisingIdentifier()
	{
		return advertisingIdentifier;
	}

	/// <summary>
	/// Calls back with the identifier once the device answers, or at once with an empty one when
	/// the device cannot give it.
	/// </summary>
	public static void RequestAdvertisingIdentifier(Action<string> _callback)
	{
		bool requested = Application.RequestAdvertisingIdentifierAsync((string _id, bool _trackingEnabled, string _error) =>
		{
			advertisingIdentifier = _id;
			_callback(_id);
		});
		if (!requested)
		{
			_callback(advertisingIdentifier);
		}
	}
}
