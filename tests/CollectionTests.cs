/*
 * Walks the ball collection screen: paging through the balls, unlocking one with stars, choosing
 * the ball in use, and earning stars from a rewarded video. Star counts are set with
 * PlayerPrefs.SetInt right after Main launches, before the screen is opened, so the collection
 * starts from that count. Persistence is checked by reopening the screen with ToBalls(restart:
 * true) and reading the same texts again. Outcomes of the reward video are chosen beforehand
 * through the Advertisement stub's nextResult and isInitialized.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;

public class CollectionTests : Play {
	static void Scroll(int page) {
		// A frame is run after the jump so the new page's texts can be read; page 8, Earth, is the
		// last one, since btNext is hidden there.
		Find<HorizontalScrollSnap>("ScrollView").GoToScreen(page);
		Engine.Frame();
	}

	[Fact]
	public void BrowsingShowsEachBall() {
		ToBalls();
		Assert.Equal("Soccer Ball", Text("txtName"));
		Assert.Equal("Bounciness : 0.7", Text("txtBounceness"));
		Assert.Equal("Mass : 1 Kg", Text("txtMass"));
		// A fresh start holds 50 stars, and the ball in use cannot be chosen again.
		Assert.Equal("50", Text("txtStar"));
		Assert.False(Shown("btPrev"));
		Assert.False(Shown("btUnlock"));
		Assert.False(Find<Button>("btUsed").interactable);
		Assert.True(Shown("imgUsed"));
		Press("btNext");
		Assert.Equal("Basketball Ball", Text("txtName"));
		Assert.True(Shown("btUnlock"));
		Assert.True(Shown("imgLockBasketball"));
		Assert.False(Shown("btUsed"));
		Assert.True(Shown("btPrev"));
		Scroll(8);
		Assert.Equal("Earth", Text("txtName"));
		Assert.Equal("Mass : 1000 T Ton", Text("txtMass"));
		Assert.False(Shown("btNext"));
		Press("btPrev");
		Assert.Equal("Moon", Text("txtName"));
	}

	[Fact]
	public void UnlockingSpendsStarsAndIsKept() {
		Launch("Main");
		// Starting at 150, unlocking Basketball leaves 50, so its price is 100.
		PlayerPrefs.SetInt("star", 150);
		Tap(0, 0);
		Press("btNext");
		Press("btUnlock");
		Assert.Equal("50", Text("txtStar"));
		Assert.False(Shown("imgLockBasketball"));
		Assert.True(Shown("btUsed"));
		Assert.False(Shown("WinReward"));
		ToBalls(restart: true);
		Assert.Equal("50", Text("txtStar"));
		Assert.False(Shown("imgLockBasketball"));
	}

	[Fact]
	public void UnlockingWithTooFewStarsOpensTheRewardWindow() {
		ToBalls();
		Press("btNext");
		// With the starting 50 stars the unlock fails: the reward window opens, and the stars and
		// the lock are left as they were.
		Press("btUnlock");
		Assert.True(Shown("WinReward"));
		Assert.True(Shown("btWatch"));
		Assert.False(Shown("messageBox"));
		Assert.Equal("50", Text("txtStar"));
		Assert.True(Shown("imgLockBasketball"));
	}

	[Fact]
	public void TheBallInUseIsKeptAndPlayed() {
		Launch("Main");
		// Exactly the price, so the unlock succeeds and spends every star.
		PlayerPrefs.SetInt("star", 100);
		Tap(0, 0);
		Press("btNext");
		Press("btUnlock");
		Press("btUsed");
		Assert.True(Shown("imgUsed"));
		Assert.False(Find<Button>("btUsed").interactable);
		// After a restart the screen opens on the ball in use, and Play hands that ball's sprite
		// to the game.
		ToBalls(restart: true);
		Assert.Equal("Basketball Ball", Text("txtName"));
		Assert.True(Shown("imgUsed"));
		Press("btPlay");
		Assert.Equal("Basketball", Find<SpriteRenderer>("Avatar").sprite.name);
	}

	[Fact]
	public void WatchingTheVideoGivesFiftyStars() {
		ToBalls();
		Press("btNext");
		Press("btUnlock");
		Press("btWatch");
		Assert.StartsWith("Congrats !", Text("txtInfo"));
		Assert.True(Shown("star"));
		// The video adds 50 to the starting 50, and the restart shows the 100 was saved.
		Assert.Equal("100", Text("txtStar"));
		Assert.Contains("Sound: reward", Log);
		Press("btClose");
		Assert.False(Shown("WinReward"));
		ToBalls(restart: true);
		Assert.Equal("100", Text("txtStar"));
	}

	[Theory]
	[InlineData(ShowResult.Skipped, "Sorry.\nThe ad was skipped")]
	[InlineData(ShowResult.Failed, "Sorry.\nThe ad failed")]
	public void AVideoNotWatchedToTheEndGivesNoStars(ShowResult result, string message) {
		ToBalls();
		Press("btNext");
		Press("btUnlock");
		// Set after the window opens and before Watch, so only the video's own result changes.
		Advertisement.nextResult = result;
		Press("btWatch");
		Assert.StartsWith(message, Text("txtInfo"));
		Assert.False(Shown("star"));
		Assert.Equal("50", Text("txtStar"));
	}

	[Fact]
	public void WithNoVideoReadyWatchDoesNothing() {
		ToBalls();
		Press("btNext");
		Press("btUnlock");
		Advertisement.isInitialized = false;
		Press("btWatch");
		Assert.False(Shown("messageBox"));
		Assert.Equal("50", Text("txtStar"));
	}

	[Fact]
	public void PlayOpensTheGameAndBackTheMenu() {
		ToBalls();
		Press("btBack");
		Assert.Equal("Main", Engine.sceneName);
		Tap(0, 0);
		Press("btPlay");
		Assert.Equal("Game", Engine.sceneName);
		// Without a choice, the game plays the default FootBall.
		Assert.Equal("FootBall", Find<SpriteRenderer>("Avatar").sprite.name);
	}
}
