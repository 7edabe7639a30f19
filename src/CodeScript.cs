using UnityEngine;
using System;
using System.Text;

/// <summary>
/// Values kept in PlayerPrefs are stored encoded: Base64 of the UTF-8 text, so names in any
/// language survive the round trip.
/// </summary>
public static class CodeScript {
	/// <summary>
	/// Minutes between two free-ammo shares.
	/// </summary>
	public const int freeCooldownMinutes = 30;

	public static string Encode(string text) {
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}
	/// <summary>
	/// An empty key decodes to null, which Convert.ToInt32 reads as 0.
	/// </summary>
	public static string Decode(string code) {
		if (string.IsNullOrEmpty(code)) {
			return null;
		}
		return Encoding.UTF8.GetString(Convert.FromBase64String(code));
	}
	/// <summary>
	/// "T" when the free ammo can be taken, else the wait left as minutes and seconds.
	/// </summary>
	public static string TimeReturn() {
		string time = PlayerPrefs.GetString("time");
		if (time == string.Empty) {
			return "T";
		}
		TimeSpan left = DateTime.Parse(time).AddMinutes(freeCooldownMinutes) - DateTime.Now;
		if (left <= TimeSpan.Zero) {
			return "T";
		}
		return left.ToString(@"mm\:ss");
	}
}
