using System.Collections;
using System.Threading;
using ServiceManager;
using UnityEngine;
using Xunit;

public class AdsTests : Game {
	bool ShowAds() {
		AdsUtil.ShowAds();
		return Log.ToString().TrimEnd().EndsWith("ShowAds-isShowed:True");
	}

	[Fact]
	public void LaunchShowsTheStartInterstitialAndTheBanner() {
		Load();
		Host.Run(1);
		Assert.Contains("Banner-adUnitId:placeholder-banner-unit", Log.ToString());
		Assert.Contains("Chartboost showed an interstitial", Log.ToString());
		Assert.True(AdsUtil.anyAdsLastShowTime > 0);
	}

	[Fact]
	public void ShowAdsWaitsForThePlayCountAndTenSecondsAndFallsBackToTheOtherKind() {
		Load();
		DataUtil.IncreasePlayCount();
		DataUtil.IncreasePlayCount();
		Assert.False(ShowAds());
		Assert.Equal(0, ExtendedPlayerPrefs.GetInt("key_last_show_iv_ads_time"));
		DataUtil.IncreasePlayCount();
		Assert.True(ShowAds());
		Assert.True(ExtendedPlayerPrefs.GetInt("key_last_show_iv_ads_time") > 0);
		Assert.Equal(3, (int)IAdsData.PlayCount.Value + (int)VAdsData.PlayCount.Value);
		DataUtil.IncreasePlayCount();
		Assert.False(ShowAds());

		ExtendedPlayerPrefs.SetInt("key_last_show_iv_ads_time", 0);
		IAdsData.PlayCount.Value = VAdsData.PlayCount.Value = 3;
		IChartBoostWarapper.Instance.Ready = IAdmobWrapper.Instance.Ready = false;
		Assert.True(ShowAds());
		Assert.Equal(3, (int)IAdsData.PlayCount.Value);
		Assert.Equal(0, (int)VAdsData.PlayCount.Value);
	}

	[Fact]
	public void StoreAdSettingsUpdatesKnownFieldsWithTheirTypesAndIgnoresTheRest() {
		AdsUtil.StoreAdSettings(new Hashtable {
			{ "admob_backup_mode", "true" }, { "android_backup_bad_id", "backup-from-table" },
			{ "iads_play_count_to_show", "5" }, { "nobody_knows", 1 }
		});
		Assert.True(AdsUtil.IsAdModBackupMode());
		Assert.Equal(5, (int)IAdsSettings.IAdsPlayCountToShow.Value);
		Assert.DoesNotContain("StoreAdSettings-err", Log.ToString());
		AdsUtil.StoreAdSettings(null);
		Load();
		Host.Frame();
		Assert.Contains("Banner-adUnitId:backup-from-table", Log.ToString());
	}

	[Fact]
	public void IgnoredIpsGetNoAds() {
		Load();
		BaseSettings.ListIgnoreIPs.Value = "ALL";
		Assert.True(AdsUtil.IsIgnoreThisIP());
		Assert.False(IAdsManager.Instance.CanShow());
		BaseSettings.ListIgnoreIPs.Value = "192.0.2.1,192.0.2.7";
		Assert.False(AdsUtil.IsIgnoreThisIP());
		BaseUserData.LocalIP.Value = "192.0.2.7";
		Assert.True(AdsUtil.IsIgnoreThisIP());
		Assert.False(VAdsManager.Instance.CanShow());
		BaseUserData.LocalIP.Value = "192.0.2.70";
		Assert.False(AdsUtil.IsIgnoreThisIP());
		BaseSettings.ListIgnoreIPs.Value = "192.0.2.1, 192.0.2.70";
		Assert.False(AdsUtil.IsIgnoreThisIP());
	}

	[Fact]
	public void ComingBackAfterTheMinimumTimeShowsTheStartAd() {
		Load();
		Host.Pause(false);
		Host.Run(1);
		Host.Pause(true);
		Host.Pause(false);
		Assert.DoesNotContain("OnBackround counted", Log.ToString());
		Assert.Contains("OnBackround count canceled", Log.ToString());
		BaseSettings.BackroundMinimumTime.Value = 1;
		Log.GetStringBuilder().Clear();
		Host.Pause(true);
		Thread.Sleep(2100);
		Host.Pause(false);
		Assert.Contains("OnBackround counted", Log.ToString());
		Assert.Contains("showed an interstitial", Log.ToString());
		Object.Destroy(IAdsManager.Instance);
		Host.Frame();
		Host.Pause(false);
		Assert.DoesNotContain("Exception", Log.ToString());
	}

	[Fact]
	public void TestAdsButtonsShowOnTheirNetworks() {
		Load("adstest");
		Host.Run(1);
		DataUtil.IncreasePlayCount();
		DataUtil.IncreasePlayCount();
		foreach (var label in new[] { "UnityAd", "ColonyAd", "VAds", "VAds With Click Count = 2", "iChartBoost", "iAdMob", "iAds", "Play iAds Click With count = 2" }) {
			Host.Click(label);
			Host.Frame();
		}
		var log = Log.ToString();
		Assert.Contains("UnityAds showed a rewarded video", log);
		Assert.Contains("AdColony showed a rewarded video", log);
		Assert.Contains("UnityAds showed a video", log);
		Assert.Contains("IAdsOnVideoFinished-VAdsType:UnityAds-finish:True-hasReward:True", log);
		Assert.Contains("AdMob showed an interstitial", log);
		Assert.Contains("IAdsOnVideoFinished:Chartboost", log);
		Assert.Equal(0, (int)IAdsData.PlayCount.Value);
		Assert.Equal(0, (int)VAdsData.PlayCount.Value);
		Assert.DoesNotContain("Nothing to click", log);
	}
}
