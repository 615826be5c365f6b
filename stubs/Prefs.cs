// Stand-in for the SecurePrefs and ArrayPrefs plugins: values kept in PlayerPrefs under the plain
// key names (no encryption), arrays as one string.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class SecurePrefs
{
	public static string[] keys;

	public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
	public static int GetInt(string key) { return PlayerPrefs.GetInt(key); }
	public static int GetInt(string key, int defaultValue) { return PlayerPrefs.GetInt(key, defaultValue); }
	public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
	public static float GetFloat(string key, float defaultValue) { return PlayerPrefs.GetFloat(key, defaultValue); }
	public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
}

public static class ArrayPrefs
{
	public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
	public static bool GetBool(string key) { return GetBool(key, false); }
	public static bool GetBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }

	public static void SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join("|", values)); }
	public static int[] GetIntArray(string key) { return Split(key).Select(v => int.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

	public static void SetFloatArray(string key, float[] values) { PlayerPrefs.SetString(key, string.Join("|", values.Select(v => v.ToString("R", CultureInfo.InvariantCulture)))); }
	public static float[] GetFloatArray(string key) { return Split(key).Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray(); }

	static string[] Split(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text.Length == 0 ? new string[0] : text.Split('|');
	}
}
