/*
 * Wraps PlayerPrefs. Doubles are stored as strings, so values beyond float precision survive a
 * save.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// The game's save store over PlayerPrefs; doubles are kept as invariant round-trip text, so they come back exactly.
/// </summary>
public static class JuicePrefs {

	public static int GetInt(string key, int defaultValue = 0){
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt (key, value);
	}

	public static float GetFloat(string key, float defaultValue = 0){
		return PlayerPrefs.GetFloat (key, defaultValue);
	}

	public static void SetFloat(string key, float value){
		PlayerPrefs.SetFloat (key, value);
	}

	public static string GetString(string key, string defaultValue = ""){
		return PlayerPrefs.GetString (key, defaultValue);
	}

	public static void SetString(string key, string value){
		PlayerPrefs.SetString (key, value);
	}

	public static double GetDouble(string key, double defaultValue = 0){
		// A null default tells a missing key apart from a stored value, so defaultValue is
		// returned only when nothing was saved.
		string saved = PlayerPrefs.GetString (key, null);
		return saved == null ? defaultValue : double.Parse (saved, CultureInfo.InvariantCulture);
	}

	public static void SetDouble(string key, double value){
		// The "R" round-trip format with the invariant culture writes text that double.Parse above
		// reads back to the same value on any locale.
		PlayerPrefs.SetString (key, value.ToString ("R", CultureInfo.InvariantCulture));
	}

	public static void SetTimeStamp(){
		// Saves the current UTC time in the ISO 8601 round-trip "o" format.
		SetString ("TimeStamp", System.DateTime.UtcNow.ToString ("o", CultureInfo.InvariantCulture));
	}
}
