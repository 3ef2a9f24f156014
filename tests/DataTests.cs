using UnityEngine;
using Xunit;

public class DataTests : Game {
	[Fact]
	public void SettingsAndUserDataHaveDefaultsKeepValuesAndConvertTypes() {
		Assert.True((bool)Settings.Local.IsSoundOn.Value);
		Assert.Equal(1f, (float)Settings.Local.SoundVolume.Value);
		Assert.Equal("0.0.0", Settings.AndroidOnReleaseVer.Value);
		Assert.Equal(string.Empty, UserData.Email.Value);
		Assert.False((bool)UserData.Rated.Value);

		Settings.Local.SoundVolume.Value = 0;
		Assert.Equal(0f, (float)Settings.Local.SoundVolume.Value);
		Settings.Local.IsSoundOn.Value = false;
		Assert.False((bool)Settings.Local.IsSoundOn.Value);
		UserData.Email.Value = "player@example.com";
		Assert.Equal("player@example.com", PlayerPrefs.GetString(UserData.Email.Key));
		Settings.BackroundMinimumTime.Value = "30";
		Assert.Equal(30, (int)Settings.BackroundMinimumTime.Value);
	}

	[Fact]
	public void GameUtilNamesLevelsAndKeepsUnlocksAndBestTimes() {
		Assert.Equal("Level-3", GameUtil.GetLevelName(3));
		var level = GameUtil.GetLevelName(3);
		Assert.Equal(string.Empty, GameUtil.GetLevelUnlockStatus(level));
		GameUtil.SetLevelUnlockStatus(level);
		Assert.Equal("unlocked", GameUtil.GetLevelUnlockStatus(level));
		Assert.Equal(0, GameUtil.GetLevelBestTime(level));
		GameUtil.SetLeveBestTime(level, 42);
		Assert.Equal(42, GameUtil.GetLevelBestTime(level));
	}

	[Fact]
	public void VarsReadsHexColoursAndTellsHd() {
		var color = Vars.HexToColor("#D6E5FF");
		Assert.Equal(new byte[] { 214, 229, 255, 255 }, new[] { color.r, color.g, color.b, color.a });
		Assert.Equal(0x80, Vars.HexToColor("0x10203080").a);
		Assert.True(Vars.IsHD());
		Screen.width = 1280; Screen.height = 720;
		Assert.False(Vars.IsHD());
	}
}
