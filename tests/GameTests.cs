/*
 * Plays the Game scene: the first tap kicks the waiting ball, later taps keep it in the air and
 * score, touching the star adds one to the star count, and a fall ends the game with highscore,
 * leaderboard, rating and share. Ball looks up the spawned clone each time, so it reads null once
 * the ball is gone. Kickoff and TapBall set up kicks that hit the ball alone and land where the
 * ball will be. Upload tests rely on the Facebook stub logging each API call, so repeated shares
 * can be counted.
 */
using UnityEngine;
using Xunit;

public class GameTests : Play {
	/// <summary>
	/// Looked up on each use, so it gives null after the ball is destroyed at game over.
	/// </summary>
	static Transform Ball { get { return Engine.Find("FootBall(Clone)")?.transform; } }

	/// The first kick, with the star moved out of the ball's way so that taps hit the ball alone.
	static void Kickoff() {
		ToGame();
		Tap(0, -2);
		GameManager.instance.StarInstance.transform.position = new Vector3(100, 100, 0);
	}

	/// Taps the ball off its centre. Before the tap is read, the ball moves by the frame's fixed step, if any:
	/// the tap aims half a step ahead.
	static void TapBall(float dx, float dy) {
		// For example, a velocity of 20 up and a fixed step of 0.02 s aim the tap 0.2 higher.
		Vector2 ahead = Find<Rigidbody2D>("FootBall(Clone)").velocity * (Time.fixedDeltaTime / 2);
		Tap(Ball.position.x + ahead.x + dx, Ball.position.y + ahead.y + dy);
	}

	static void KickBelow() {
		TapBall(0, -0.25f);
	}

	[Fact]
	public void TheFirstTapKicksTheWaitingBall() {
		ToGame();
		Assert.Equal("FootBall", Find<SpriteRenderer>("Avatar").sprite.name);
		Assert.Equal("Highscore : 0", Text("txtHighScore"));
		Assert.Equal("50", Text("txtStar"));
		Assert.True(Shown("txtTapTheBall"));
		Tap(0, -2);
		Assert.False(Shown("Avatar"));
		Assert.False(Shown("txtTapTheBall"));
		Assert.True(Find<Rigidbody2D>("FootBall(Clone)").velocity.y > 20);
		Assert.Contains("Sound: kick", Log);
		Vector3 star = GameManager.instance.StarInstance.transform.position;
		// The star sits on a grid of 0.53 by 0.62: each coordinate divided by its cell is whole to
		// three places.
		Assert.Equal(0, star.x / 0.53f - System.MathF.Round(star.x / 0.53f), 3);
		Assert.Equal(0, star.y / 0.62f - System.MathF.Round(star.y / 0.62f), 3);
	}

	[Fact]
	public void TapsKickTheBallAndScore() {
		Kickoff();
		Wait(0.3f);
		TapBall(0.1f, -0.25f);
		Rigidbody2D body = Find<Rigidbody2D>("FootBall(Clone)");
		// A tap right of centre sends the ball left, and a tap 0.2 to the left of centre gives
		// exactly 3 to the right with a spin of -500.
		Assert.InRange(body.velocity.y, 18, 19);
		Assert.True(body.velocity.x < 0);
		Assert.Equal("1", Text("txtScore"));
		TapBall(-0.2f, 0.25f);
		Assert.Equal(3f, body.velocity.x);
		Assert.Equal(-500f, body.angularVelocity);
		Assert.Equal("2", Text("txtScore"));
		int kicks = Count("Sound: kick");
		Wait(1);
		// Within that second the ball meets a side and turns back, and that contact plays the kick
		// sound once more.
		Assert.True(Ball.position.x < 3);
		Assert.True(body.velocity.x < 0);
		Assert.Equal(kicks + 1, Count("Sound: kick"));
		// Taps 13 frames apart fall on every frame of the 6 in which 5 fixed steps run: each counts once.
		for (int i = 3; i < 9; i++) {
			KickBelow();
			Assert.Equal(i.ToString(), Text("txtScore"));
			Wait(12 * Engine.step);
		}
	}

	[Fact]
	public void TouchingTheStarAddsOne() {
		Kickoff();
		GameObject star = GameManager.instance.StarInstance;
		// Placed on the ball, the star is collected in one frame and replaced by a new instance.
		star.transform.position = Ball.position;
		Engine.Frame();
		Assert.Equal("51", Text("txtStar"));
		Assert.Equal(51, PlayerPrefs.GetInt("star"));
		Assert.NotSame(star, GameManager.instance.StarInstance);
		Assert.Contains("Sound: score", Log);
	}

	[Fact]
	public void FallingEndsTheGame() {
		Kickoff();
		Wait(0.2f);
		KickBelow();
		Wait(3);
		Assert.Null(Ball);
		Assert.Null(Engine.Find("Star(Clone)"));
		Assert.Contains("Sound: fail", Log);
		// A first game over is still inside the ad delay, so it only logs the remaining delay.
		Assert.Contains("Ads delay : 2", Log);
		Assert.True(Shown("GUIGameOver"));
		Assert.True(Shown("txtCurrentBest"));
		Assert.Equal("Highscore : 1", Text("txtHighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("highscore"));
		Press("btLeaderboard");
		Assert.Contains("  highscore: 1", Log);
		Press("btRate");
		Assert.Contains("Open URL: https://store.example.com/details?id=com.example.juggling", Log);
	}

	[Fact]
	public void AHighscoreNotBeatenStays() {
		Launch("Main");
		// The saved highscore of 5 is above this game's score, so both the text and the stored
		// value keep 5 and 5 is reported.
		PlayerPrefs.SetInt("highscore", 5);
		Tap(0, 0);
		Press("btPlay");
		Tap(0, -2);
		Wait(3);
		Assert.True(Shown("GUIGameOver"));
		Assert.Equal("Highscore : 5", Text("txtHighScore"));
		Assert.Equal(5, PlayerPrefs.GetInt("highscore"));
		Assert.Contains("Report score 5 : True", Log);
	}

	[Fact]
	public void PlayAgainRestarts() {
		Kickoff();
		KickBelow();
		Wait(3);
		Press("btPlay");
		Assert.Equal("0", Text("txtScore"));
		Assert.True(Shown("Avatar"));
		Assert.True(Shown("txtTapTheBall"));
		Assert.False(Shown("GUIGameOver"));
	}

	[Fact]
	public void ShareUploadsAScreenshot() {
		Kickoff();
		Wait(3);
		Press("btShare");
		Assert.Contains("Login for the first time", Log);
		Wait(1);
		Assert.Contains("Upload screenshot to Facebook Succeed!", Log);
	}

	[Fact]
	public void SharePressedDuringAnUploadIsIgnored() {
		Kickoff();
		Wait(3);
		Press("btShare");
		// The second press comes while the first upload is still waiting, so only one photo is
		// posted; after that wait a new press posts again.
		Press("btShare");
		Wait(1);
		Assert.Equal(1, Count("Facebook API: POST me/photos"));
		Press("btShare");
		Wait(1);
		Assert.Equal(2, Count("Facebook API: POST me/photos"));
	}

	[Fact]
	public void BackReturnsToTheCollection() {
		ToGame();
		Press("btBack");
		Assert.Equal("Balls", Engine.sceneName);
	}
}
