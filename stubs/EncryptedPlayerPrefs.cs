/*
 * Stand-in for the EncryptedPlayerPrefs script: keeps its values, arrays included, in the
 * engine stand-in's PlayerPrefs, without encryption.
 */
using System;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
	const char SEPARATOR = '\u001f';

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static string GetString(string key, string defaultValue = "") { return PlayerPrefs.GetString(key, defaultValue); }
	public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
	public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0; }
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }

	public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
	{
		if (!PlayerPrefs.HasKey(key))
		{
			string[] result = new string[defaultSize];
			for (int i = 0; i < defaultSize; i++) { result[i] = defaultValue; }
			return result;
		}
		string value = PlayerPrefs.GetString(key, string.Empty);
		return value.Length == 0 ? new string[0] : value.Split(SEPARATOR);
	}

	public static void SetStringArray(string key, string[] value)
	{
		PlayerPrefs.SetString(key, string.Join(SEPARATOR.ToString(), value));
	}

	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		return Array.ConvertAll(GetStringArray(key, defaultValue.ToString(), defaultSize), int.Parse);
	}

	public static void SetIntArray(string key, int[] value)
	{
		SetStringArray(key, Array.ConvertAll(value, v => v.ToString()));
	}
}
