/*
 * Game-wide constants, static play state that starts from the default hint and life counts, a
 * palette of hex colour strings, and helpers that parse hex into Color32 and classify the screen
 * size.
 */
using UnityEngine;
using System.Globalization;

public class Vars {
	#region CONST
	public const int MAX_LEVEL				= 9;

	public const int DEFAULT_HINT			= 3;
	public const int DEFAULT_LIFE			= 5;

	public const string GAME_OVER			= "gameover";
	public const string GAME_SOVLED 		= "gamesolved";
	public const string GAME_PAUSED			= "gamepaused";
	public const string GAME_PLAYING		= "gameplaying";

	// Score
	public const string BEST_SCORE_KEY		= "best_score";

	// Sound
	public const string SOUND_KEY			= "sound";
	public const int KEY_ENABLE				= 1;
	public const int KEY_DISABLE			= 0;
	#endregion

	#region FIELD
	public static bool IsRestarted			= true;
	public static int CurrentLevel			= 1;
	public static int CurrentHint			= DEFAULT_HINT;
	public static int CurrentLife			= DEFAULT_LIFE;
	
	public static string[] ColorHex = new string[]{
		"FFF5D8FF",
		"FFEAE5FF",
		"FFEAC5FF",
		"D6E5FFFF",
		"E8FFD6FF"
	};
	#endregion

	/// <summary>
	/// Removes any 0x or # marks, then reads pairs of hex digits as red, green and blue; alpha
	/// stays 255 unless exactly 8 digits remain, so "1A2B3C" gives 26, 43, 60, 255. Fewer than 6
	/// digits make Substring throw.
	/// </summary>
	public static Color32 HexToColor(string hex) {
		hex = hex.Replace ("0x", string.Empty);
		hex = hex.Replace ("#", string.Empty);
		byte a = 255;
		byte r = byte.Parse (hex.Substring (0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), NumberStyles.HexNumber);
		if (hex.Length == 8){
			a = byte.Parse (hex.Substring (6, 2), NumberStyles.HexNumber);
		}

		return new Color32(r, g, b, a);
	}

	/// <summary>
	/// Determines whether this instance is hd.
	/// </summary>
	/// <returns><c>true</c> if this instance is hd; otherwise, <c>false</c>.</returns>
	public static bool IsHD() {
		// The shorter side is used, so orientation doesn't matter; because size is an int, 921
		// fails the test and 922 passes.
		int size = Mathf.Min(Screen.width, Screen.height);

		return size >= 921.6f;
	}
}
