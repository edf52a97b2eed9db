using UnityEngine;
using Xunit;

public class LevelPlayTests : Play {

	[Fact]
	public void J1_levelStartMutesByPrefsShowsScorePlacesPlayerAndLoopsMusic() {
		PlayerPrefs.SetInt("totalLevelScore", 700);
		GameObject player = level();
		Assert.True(music.mute && effects.mute);
		Assert.Equal("700", text("HUD_Score"));
		Assert.Equal(0f, player.transform.position.x, 2);
		Assert.True(GameObject.Find("LifeRevival") == null);
		Assert.Equal("Music", music.clip.name);
		music.Stop();
		Host.Run(7.3f);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void J1_soundPrefsOnAndSavedRevivalCheckPoint() {
		soundOn();
		PlayerPrefs.SetInt("isStartCheckPoint", 1);
		PlayerPrefs.SetString("currRevivalCheckPoint", "Revival_1");
		GameObject player = level();
		Assert.False(music.mute || effects.mute);
		Assert.Equal(15f, player.transform.position.x, 1);
	}

	[Fact]
	public void J2_clockCountsFromSavedTimeAndStopsWhilePaused() {
		PlayerPrefs.SetInt("currLevelTime", 75);
		level();
		Assert.Equal("01:15", text("HUD_Time"));
		Host.Run(1f);
		Assert.Equal("01:16", text("HUD_Time"));
		find<GameController>("GameController").toggleIsGamePaused();
		Host.Run(3f);
		Assert.Equal("01:16", text("HUD_Time"));
	}

	[Fact]
	public void J2_clockStopsAtDeathAndAtCompletion() {
		PlayerPrefs.SetInt("totalLevelScore", 5000);
		level();
		hurt(6);
		Host.Run(3f);
		Assert.Equal("00:00", text("HUD_Time"));
		Host.Reset();
		GameObject player = level();
		player.transform.position = new Vector3(40f, 0f, 0f);
		Host.Run(3f);
		Assert.Equal("00:00", text("HUD_Time"));
	}

	[Fact]
	public void J3_walkRightSpeedsUpToMaxThenSlowsToIdleOnRelease() {
		GameObject player = level();
		walk(0.3f);
		float early = player.rigidbody.velocity.x;
		Host.Run(1f);
		Assert.True(early > 0f && early < 8f);
		Assert.Equal(8f, player.rigidbody.velocity.x, 2);
		Assert.True(player.transform.position.x > 5f);
		Host.Lift(0);
		Host.Run(1f);
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Assert.Equal(PlayerActionStates.PLAYER_ACTION_IDLE, player.GetComponent<PlayerActionController>().getPlayerState());
	}

	[Fact]
	public void J3_limitsHeightCapAndNoMoveWhilePausedOrOver() {
		GameObject player = level();
		walk(2f, -100f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
		player.rigidbody.velocity = new Vector3(0f, 20f, 0f);
		Host.Run(0.5f);
		Assert.InRange(player.transform.position.y, 4.5f, 5f + 20f * 0.02f);
		Host.Lift(0);
		Host.Run(2f);
		find<GameController>("GameController").toggleIsGamePaused();
		walk(1f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
		find<GameController>("GameController").toggleIsGamePaused();
		find<GameController>("GameController").initGameStates(GameStates.GAME_COMPLETED);
		Host.Run(1f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
	}

	[Fact]
	public void J3_level11KeepsThePlayerWithinTheScreen() {
		GameObject player = level("Level11");
		walk(3f);
		Assert.InRange(player.transform.position.x, 8.38f, 8.6f);
	}

	[Fact]
	public void J4_jumpFromTheGroundOnlyWithSound() {
		soundOn();
		GameObject player = level();
		jump();
		Assert.True(player.rigidbody.velocity.y > 6f);
		Assert.Equal("Jump", effects.clip.name);
		Host.Run(0.3f);
		float rising = player.rigidbody.velocity.y;
		jump();
		Assert.True(player.rigidbody.velocity.y < rising);
	}

	[Fact]
	public void J4_platformOnLayer10IsPassedUpThroughAndLandedOn() {
		GameObject player = level();
		solid("Ledge", 0f, 1f, 4f, 10);
		jump();
		Host.Run(2f);
		Assert.Equal(2f, player.transform.position.y, 1);
	}
}
