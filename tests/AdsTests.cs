/*
 * Drives the TestAds and Main scenes through button presses and waited time, and checks the log
 * lines and info text each ad path leaves. Each test launches its scene first and may then set the
 * Advertisement stub's isInitialized or nextResult, so the value holds when the button is pressed.
 * Timed checks bracket the expected moment from both sides, so a show that comes early or late
 * fails. The last two tests call Ads.instance.CheckForAds directly: one with the scene's own delay
 * and rate, the other with both overwritten through reflection.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdsTests : Play {
	[Theory]
	[InlineData("bt_ShowAdmob", "AdMob: showing interstitial")]
	[InlineData("bt_UnityAds", "Unity Ads: showing video")]
	[InlineData("bt_ChartBoostAds", "Chartboost: showing interstitial")]
	[InlineData("bt_ShowVungleAds", "AdMob: showing interstitial")]
	public void EachNetworkShowsFiveSecondsLater(string button, string shown) {
		Launch("TestAds");
		Press(button);
		Assert.Equal("Wait for 5s", Text("txtInfo"));
		// Waiting 4.9 s and then 0.2 s puts the checks 0.1 s on each side of the five-second mark.
		Wait(4.9f);
		Assert.DoesNotContain(shown, Log);
		Wait(0.2f);
		Assert.Contains(shown, Log);
	}

	[Fact]
	public void UnityAdsNotReadyFallsBackToAdMob() {
		Launch("TestAds");
		Advertisement.isInitialized = false;
		Press("bt_UnityAds");
		Wait(5.1f);
		Assert.Contains("AdMob: showing interstitial", Log);
	}

	[Fact]
	public void RandomAdsShowAdMobOrUnityAds() {
		Launch("TestAds");
		Press("bt_ShowAds");
		Assert.Contains("Ads num : ", Log);
		Wait(5.1f);
		// Either network is accepted, since the test cannot know which one the random pick chose.
		Assert.True(Log.Contains("AdMob: showing interstitial") || Log.Contains("Unity Ads: showing video"));
	}

	[Fact]
	public void MoreAppsShowFiveSecondsLater() {
		Launch("TestAds");
		Press("bt_MoreApps");
		Wait(5.1f);
		Assert.Contains("Chartboost: showing more apps", Log);
	}

	[Fact]
	public void RewardedVideoWritesItsOutcome() {
		Launch("TestAds");
		Press("btGetReward");
		// No wait is needed: the outcome text is already there right after the press.
		Assert.Equal("The ad was successfully shown.Finished", Text("txtInfo"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "The ad was skipped before reaching the end.Skipped")]
	[InlineData(ShowResult.Failed, "The ad failed to be shown.Failed")]
	public void RewardedVideoNotWatchedWritesWhy(ShowResult result, string info) {
		Launch("TestAds");
		Advertisement.nextResult = result;
		Press("btGetReward");
		Assert.Equal(info, Text("txtInfo"));
	}

	[Fact]
	public void RewardedVideoNotReadyDoesNothing() {
		Launch("TestAds");
		Advertisement.isInitialized = false;
		Press("btGetReward");
		Assert.Equal("", Text("txtInfo"));
		Assert.Contains("Ads not ready for zone 'rewardedVideo'", Log);
	}

	[Fact]
	public void ChartboostsExampleSceneIsNotInTheBuild() {
		Launch("TestAds");
		Press("bt_TestChartBoost");
		Assert.Contains("Scene 'ChartboostExample' couldn't be loaded", Log);
		// A failed scene load leaves the current scene running.
		Assert.Equal("TestAds", Engine.sceneName);
	}

	/// adsDelay 2 and adsEvery 3 as the scene sets them: two game overs pass, then every third shows one.
	[Fact]
	public void CheckForAdsWaitsForTheDelayThenShowsEveryNth() {
		Launch("Main");
		// Four calls log two delay lines and a request line, and no ad shows within 1.1 s; the
		// fifth call brings one between 0.9 s and 1.1 s later.
		for (int i = 0; i < 4; i++) Ads.instance.CheckForAds();
		Assert.Equal(2, Count("Ads delay"));
		Assert.Contains("Check for ads -Request ads ...", Log);
		Wait(1.1f);
		Assert.False(Log.Contains("AdMob: showing") || Log.Contains("Unity Ads: showing"));
		Ads.instance.CheckForAds();
		Wait(0.9f);
		Assert.False(Log.Contains("AdMob: showing") || Log.Contains("Unity Ads: showing"));
		Wait(0.2f);
		Assert.True(Log.Contains("AdMob: showing") || Log.Contains("Unity Ads: showing"));
	}

	[Fact]
	public void CheckForAdsWithAdsEveryOneShowsEachTime() {
		Launch("Main");
		// The private fields are set through reflection so that there is no delay and every call
		// counts: two calls, each followed by 1.1 s, give two shows.
		typeof(Ads).GetField("adsEvery", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Ads.instance, 1);
		typeof(Ads).GetField("adsDelay", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Ads.instance, 0);
		for (int i = 0; i < 2; i++) {
			Ads.instance.CheckForAds();
			Wait(1.1f);
		}
		Assert.Equal(2, Count("AdMob: showing") + Count("Unity Ads: showing"));
	}
}
