/*
 * Plays the main menu through the Play harness and checks, from logged console lines and scene
 * state, that the splash fades away, the cross-promotion interstitial shows at launch and on every
 * other return, the store and leaderboard buttons log their actions, and tapping the ball loads
 * the collection.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void SplashFadesOutAndCrossPromotionShows() {
		Launch("Main");
		Assert.True(Shown("splashWin"));
		Wait(2.5f);
		// At 2.5 s the splash should be partway through its fade; the range allows for frame
		// timing.
		Assert.InRange(Find<CanvasGroup>("splashWin").alpha, 0.3f, 0.7f);
		Wait(0.6f);
		Assert.False(Shown("splashWin"));
		Assert.Equal(1, Count("Chartboost: showing interstitial"));
	}

	[Fact]
	public void CrossPromotionRetriesUntilCachedThenShowsOnEveryOtherReturn() {
		Launch("Main");
		Assert.Contains("Cache Cross promotion Ads", Log);
		Wait(0.9f);
		Assert.Equal(0, Count("Chartboost: showing interstitial"));
		Wait(0.2f);
		// None at 0.9 s but one by 1.1 s, so the first show falls between these marks.
		Assert.Equal(1, Count("Chartboost: showing interstitial"));
		// Two trips to the collection and back add only one interstitial, for two in total.
		for (int i = 0; i < 2; i++) {
			Wait(1.1f);
			Tap(0, 0);
			Press("btBack");
		}
		Assert.Equal("Main", Engine.sceneName);
		Assert.Equal(2, Count("Chartboost: showing interstitial"));
	}

	[Fact]
	public void StoreLinksOpen() {
		Launch("Main");
		Press("btRate");
		Press("btLike");
		Press("btMoreGames");
		Assert.Contains("Open URL: https://store.example.com/details?id=com.example.juggling", Log);
		Assert.Contains("Open URL: https://social.example.com/example-games", Log);
		Assert.Contains("Open URL: https://store.example.com/developer?id=example", Log);
	}

	[Fact]
	public void LeaderboardShows() {
		Launch("Main");
		Press("btLeaderboard");
		Assert.Contains("Leaderboards:", Log);
	}

	[Fact]
	public void TappingTheBallOpensTheCollection() {
		Launch("Main");
		GameObject loading = Engine.Find("loadingWin");
		// A tap at (5, 5) must leave the scene unchanged, while one at (0, 0) switches it.
		Tap(5, 5);
		Assert.Equal("Main", Engine.sceneName);
		Tap(0, 0);
		Assert.True(loading.activeSelf);
		Assert.Equal("Balls", Engine.sceneName);
	}
}
