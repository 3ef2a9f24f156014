using UnityEngine;

/// <summary>
/// Game util.
/// </summary>
public class GameUtil {
	/// <summary>
	/// Gets the name of the level.
	/// </summary>
	/// <returns>The level name.</returns>
	/// <param name="_value">Value.</param>
	public static string GetLevelName(int _value) {
		// Yields names such as "Level-3". The unlock and best-time keys below add a suffix to this
		// name, so changing the format orphans saved progress.
		return "Level-" + _value.ToString();
	}

	/// <summary>
	/// Gets the name of the level.
	/// </summary>
	/// <returns>The level name.</returns>
	/// <param name="_value">Value.</param>
	public static string GetLevelName(string _value) {
		return _value.ToString();
	}

	/// <summary>
	/// Gets the unlock status.
	/// </summary>
	/// <returns>The unlock status.</returns>
	/// <param name="_levelName">Level name.</param>
	public static string GetLevelUnlockStatus(string _levelName) {
		// Empty string means the level was never unlocked. SetLevelUnlockStatus only ever writes
		// "unlocked".
		return ExtendedPlayerPrefs.GetString(_levelName + "_unlock_status", string.Empty);
	}

	/// <summary>
	/// Sets the unlock status.
	/// </summary>
	/// <param name="_levelName">Level name.</param>
	public static void SetLevelUnlockStatus(string _levelName) {
		ExtendedPlayerPrefs.SetString(_levelName + "_unlock_status", "unlocked");
	}

	/// <summary>
	/// Gets the level best time.
	/// </summary>
	/// <returns>The level best time.</returns>
	/// <param name="_levelName">Level name.</param>
	public static int GetLevelBestTime(string _levelName) {
		// Returns 0 when no best time has been saved for this level.
		return ExtendedPlayerPrefs.GetInt(_levelName + "_best_time", 0);
	}

	/// <summary>
	/// Sets the leve best time.
	/// </summary>
	/// <param name="_levelName">Level name.</param>
	/// <param name="_bestTime">Best time.</param>
	public static void SetLeveBestTime(string _levelName, int _bestTime) {
		ExtendedPlayerPrefs.SetInt(_levelName + "_best_time", _bestTime);
	}
}
