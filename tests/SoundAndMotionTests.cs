/*
 * Checks that each AudioManager call logs its own sound line in call order, and that the menu and
 * collection balls, the in-game star and the menu widgets animate as the engine clock advances.
 */
using UnityEngine;
using Xunit;

public class SoundAndMotionTests : Play {
	[Fact]
	public void EachSoundPlaysItsClip() {
		ToGame();
		AudioManager.instance.PlayKick();
		AudioManager.instance.PlayerCheer();
		AudioManager.instance.PlayScore();
		AudioManager.instance.PlayFailed();
		AudioManager.instance.PlayStar();
		Assert.Contains("Sound: kick\nSound: cheer\nSound: score\nSound: fail\nSound: star", Log);
	}

	[Fact]
	public void BallsTurnAndStarsPulse() {
		Launch("Main");
		Wait(1.5f);
		// Precision 0 compares whole degrees: the avatar should be at 90 after 1.5 s and at 270
		// after 4.5 s.
		Assert.Equal(90, Engine.Find("Avatar").transform.rotation.eulerAngles.z, 0);
		Wait(3);
		Assert.Equal(270, Engine.Find("Avatar").transform.rotation.eulerAngles.z, 0);
		Tap(0, 0);
		Wait(2.5f);
		Assert.Equal(90, Engine.Find("imgFootBall").transform.rotation.eulerAngles.z, 0);
		Press("btPlay");
		Tap(0, -2);
		Transform star = GameManager.instance.StarInstance.transform;
		star.position = new Vector3(100, 100, 0);
		Wait(0.25f);
		// Precision 1 rounds both values to one decimal place before comparing them.
		Assert.Equal(0.65f, star.localScale.x, 1);
		Wait(0.5f);
		Assert.Equal(0.65f, star.localScale.x, 1);
		Wait(3);
		Assert.True(Engine.Find("txtCurrentBest").transform.localScale.x < 1);
		Assert.True(Engine.Find("btPlay").transform.rotation.eulerAngles.z > 0);
	}
}
