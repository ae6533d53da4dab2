using UnityEngine;
using System.Globalization;

/// <summary>
/// Short texts for big numbers: the whole number below 1000, above it the value over its power of 1000 with at
/// most two decimals and a suffix, K, M, B, T, then aa, ab, ... az, ba, ...
/// </summary>
public class NumberToString : MonoBehaviour {
	public static NumberToString instance;

	static readonly string[] suffixes = { "", "K", "M", "B", "T" };

	void Awake () {
		instance = this;
	}

	public string Convert(double value){
		int power = 0;
		while (System.Math.Abs (value) >= 1000) {
			value /= 1000;
			power++;
		}
		if (power == 0) {
			return System.Math.Floor (value).ToString (CultureInfo.InvariantCulture);
		}
		string suffix = power < suffixes.Length ? suffixes [power] : "" + (char)('a' + (power - suffixes.Length) / 26) + (char)('a' + (power - suffixes.Length) % 26);
		return (System.Math.Floor (value * 100) / 100).ToString ("0.##", CultureInfo.InvariantCulture) + suffix;
	}
}
