/*
 * End-to-end play tests that build Level1 or Level11 through the shared base class, drive the
 * engine host with touches, frames and timed runs, and then check HUD text, player physics,
 * PlayerPrefs and the loaded scene. Each test writes PlayerPrefs before calling level(), because
 * the level reads them as it starts. Helpers such as mysteryBox, skate, dieWith, complete and
 * completeAndClick bundle setups with several steps that more than one test shares. Host.Reset
 * between the phases of one test gives a clean engine, so a second level load starts from scratch.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Inherits the Play constructor, so every test begins with Host.Reset and runs one at a time.
/// </summary>
public class LevelPlayTests : Play {

	[Fact]
	public void J1_levelStartMutesByPrefsShowsScorePlacesPlayerAndLoopsMusic() {
		// The score pref is written before level() so the HUD shows 700 at start. soundOn was not
		// called, so music and effects start muted.
		PlayerPrefs.SetInt("totalLevelScore", 700);
		GameObject player = level();
		Assert.True(music.mute && effects.mute);
		Assert.Equal("700", text("HUD_Score"));
		// With no check point pref saved, the player starts at x 0 and no revival panel exists.
		Assert.Equal(0f, player.transform.position.x, 2);
		Assert.True(GameObject.Find("LifeRevival") == null);
		Assert.Equal("Music", music.clip.name);
		// The music is stopped by hand and checked again after 7.3 seconds, so it only passes if
		// the track starts playing again.
		music.Stop();
		Host.Run(7.3f);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void J1_soundPrefsOnAndSavedRevivalCheckPoint() {
		soundOn();
		// With isStartCheckPoint 1 and Revival_1 saved, the player starts at that revival point, x
		// 15 in the built level, instead of 0.
		PlayerPrefs.SetInt("isStartCheckPoint", 1);
		PlayerPrefs.SetString("currRevivalCheckPoint", "Revival_1");
		GameObject player = level();
		Assert.False(music.mute || effects.mute);
		Assert.Equal(15f, player.transform.position.x, 1);
	}

	[Fact]
	public void J2_clockCountsFromSavedTimeAndStopsWhilePaused() {
		// 75 saved seconds show as 01:15, and one more second of play gives 01:16.
		PlayerPrefs.SetInt("currLevelTime", 75);
		level();
		Assert.Equal("01:15", text("HUD_Time"));
		Host.Run(1f);
		Assert.Equal("01:16", text("HUD_Time"));
		// Pausing stops the clock, so three more seconds leave it at 01:16.
		find<GameController>("GameController").toggleIsGamePaused();
		Host.Run(3f);
		Assert.Equal("01:16", text("HUD_Time"));
	}

	[Fact]
	public void J2_clockStopsAtDeathAndAtCompletion() {
		PlayerPrefs.SetInt("totalLevelScore", 5000);
		level();
		// hurt(6) removes all six hearts at once, so the clock must stay at 00:00 through the
		// three seconds that follow.
		hurt(6);
		Host.Run(3f);
		Assert.Equal("00:00", text("HUD_Time"));
		Host.Reset();
		GameObject player = level();
		// x 40 is the level end that complete() also uses. The clock stays at 00:00 after
		// completion.
		player.transform.position = new Vector3(40f, 0f, 0f);
		Host.Run(3f);
		Assert.Equal("00:00", text("HUD_Time"));
	}

	[Fact]
	public void J3_walkRightSpeedsUpToMaxThenSlowsToIdleOnRelease() {
		GameObject player = level();
		// walk(0.3) holds a 100-pixel rightward drag. After 0.3 s the speed is above 0 but still
		// below the top speed of 8, which shows the player accelerating.
		walk(0.3f);
		float early = player.rigidbody.velocity.x;
		// A jump in the middle of the walk, followed by 1.5 s more, must end back on the ground at
		// the full 8 units per second and past x 5.
		jump();
		Host.Run(1.5f);
		Assert.True(early > 0f && early < 8f);
		Assert.Equal(0f, player.rigidbody.velocity.y, 2);
		Assert.Equal(8f, player.rigidbody.velocity.x, 2);
		Assert.True(player.transform.position.x > 5f);
		// Lifting finger 0 ends the walk. One second later the player has stopped and is in the
		// idle state.
		Host.Lift(0);
		Host.Run(1f);
		Assert.Equal(0f, player.rigidbody.velocity.x);
		Assert.Equal(PlayerActionStates.PLAYER_ACTION_IDLE, player.GetComponent<PlayerActionController>().getPlayerState());
	}

	[Fact]
	public void J3_limitsHeightCapAndNoMoveWhilePausedOrOver() {
		GameObject player = level();
		// A drag of -100 pixels walks left. The player is held between x -2.2 and -2, the left
		// limit.
		walk(2f, -100f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
		// An upward speed of 20 for 0.5 s must stop the player between 4.5 and 5 plus one 0.02 s
		// step at that speed, 5.4, so height is capped near 5.
		player.rigidbody.velocity = new Vector3(0f, 20f, 0f);
		Host.Run(0.5f);
		Assert.InRange(player.transform.position.y, 4.5f, 5f + 20f * 0.02f);
		Host.Lift(0);
		Host.Run(2f);
		// While paused, a new walk does not move the player.
		find<GameController>("GameController").toggleIsGamePaused();
		walk(1f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
		find<GameController>("GameController").toggleIsGamePaused();
		// Forcing GAME_COMPLETED also freezes movement, even though finger 0 from the last walk is
		// still down.
		find<GameController>("GameController").initGameStates(GameStates.GAME_COMPLETED);
		Host.Run(1f);
		Assert.InRange(player.transform.position.x, -2.2f, -2f);
	}

	[Fact]
	public void J3_level11KeepsThePlayerWithinTheScreen() {
		GameObject player = level("Level11");
		// In Level11, walking right for three seconds stops the player between x 8.38 and 8.6,
		// inside the screen.
		walk(3f);
		Assert.InRange(player.transform.position.x, 8.38f, 8.6f);
	}

	[Fact]
	public void J4_jumpFromTheGroundOnlyWithSound() {
		soundOn();
		GameObject player = level();
		// A tap gives more than 6 upward only from the ground. A second tap 0.3 s into the rise
		// must not add speed, so the upward speed keeps falling.
		jump();
		Assert.True(player.rigidbody.velocity.y > 6f);
		Assert.Equal("Jump", effects.clip.name);
		Host.Run(0.3f);
		float rising = player.rigidbody.velocity.y;
		jump();
		Assert.True(player.rigidbody.velocity.y < rising);
	}

	[Fact]
	public void J4_whileWalkingOnlyASecondFingerJumps() {
		GameObject player = level();
		// A 600-pixel drag moves finger 0 into the right half of the screen, and that must still
		// not count as a jump. Only finger 1 from jump() lifts the player.
		walk(0.5f, 600f);
		Assert.True(Input.GetTouch(0).position.x > Screen.width / 2);
		Assert.Equal(0f, player.rigidbody.velocity.y, 1);
		jump();
		Assert.True(player.rigidbody.velocity.y > 6f);
	}

	[Fact]
	public void J4_platformOnLayer10IsPassedUpThroughAndLandedOn() {
		GameObject player = level();
		// A 4-wide ledge on layer 10, 1 unit up, sits over the start. The jump passes through it
		// from below, and the player ends resting on it at height 2.
		solid("Ledge", 0f, 1f, 4f, 10);
		jump();
		Host.Run(2f);
		Assert.Equal(2f, player.transform.position.y, 1);
	}

	[Fact]
	public void J5_movingPlatformCarriesThePlayerUntilItLeaves() {
		GameObject player = level();
		// A layer-9 box tagged MovingPlatform, with the player dropped onto it, makes the player a
		// child of the lift.
		GameObject lift = solid("Lift", 3f, 1f, 2f, 9, "MovingPlatform");
		MoveObject mover = lift.AddComponent<MoveObject>();
		mover.startPoint = new Vector3(3f, 1f, 0f);
		mover.endPoint = new Vector3(7f, 1f, 0f);
		// A delay of 100 keeps the lift from setting off while the player lands. Setting it to 1
		// lets the lift move during the next half second.
		mover.timeDelay = 100f;
		player.transform.position = new Vector3(3f, 3f, 0f);
		Host.Run(1f);
		Assert.True(player.transform.parent == lift.transform);
		mover.timeDelay = 1f;
		float start = player.transform.position.x;
		Host.Run(0.5f);
		// The player's offset from the lift stays at its landing offset (start minus the lift's
		// start x of 3), so the player rode along with it.
		Assert.InRange(player.transform.position.x - lift.transform.position.x, start - 3.1f, start - 2.9f);
		// Jumping off must detach the player from the lift.
		jump();
		Host.Run(0.2f);
		Assert.True(player.transform.parent == null);
	}

	[Fact]
	public void J6_cameraFollowsThePlayerTheBoardAndThePlayerAgain() {
		GameObject player = level();
		Transform view = GameObject.Find("Main Camera").transform;
		// The camera starts at x 4. With the player at 20 it sits 2 ahead, at 22. With the player
		// at 39 it stops at the right limit, 36.
		Assert.Equal(4f, view.position.x);
		player.transform.position = new Vector3(20f, 0f, 0f);
		Host.Frame();
		Assert.Equal(22f, view.position.x, 1);
		player.transform.position = new Vector3(39f, 0f, 0f);
		Host.Frame();
		Assert.Equal(36f, view.position.x);
		player.transform.position = new Vector3(10f, 0f, 0f);
		// In the skate state the camera tracks PlayerSkateBoard plus 2. A second later it tracks
		// the player plus 2 again.
		PlayerMainController.getPlayerMainController().initPlayerMainState(PlayerMainStates.PLAYER_MAIN_SKATE, 1);
		Host.Run(0.5f);
		Assert.Equal(GameObject.Find("PlayerSkateBoard").transform.position.x + 2f, view.position.x, 1);
		Host.Run(1f);
		Assert.Equal(player.transform.position.x + 2f, view.position.x, 1);
	}

	[Fact]
	public void J7_coinAddsScoreOnceCountsFliesToTheHudAndGoes() {
		soundOn();
		GameObject player = level();
		GameObject coin = GameObject.FindGameObjectsWithTag("Coins")[0];
		// The Magnet collider is also enabled while the player touches the coin directly. The coin
		// must still count once: score 200 and one coin.
		find<SphereCollider>("Magnet").enabled = true;
		player.transform.position = coin.transform.position;
		Host.Frame();
		Assert.Equal("200", text("HUD_Score"));
		Assert.Equal(1, StarPoints.NumCoinCollected);
		Assert.Equal("Coin", effects.clip.name);
		// A collected coin moves to layer 17 and far up, above y 95. It is gone a second later,
		// and the score stays at 200.
		Assert.Equal(17, coin.layer);
		Assert.True(coin.transform.position.y > 95f);
		Host.Run(1f);
		Assert.True(coin == null);
		Assert.Equal("200", text("HUD_Score"));
	}

	[Fact]
	public void J8_magnetCollectsNearbyCoinsForItsTimeWhileTheHudCountsDown() {
		GameObject player = level();
		GameObject pickup = trigger("MagnetPowerUp", 3f, 0f, "MagnetPowerUp");
		// The pickup carries a 3-second PowerUpTimer. Two frames let the magnet turn on and
		// collect a nearby coin.
		pickup.AddComponent<PowerUpTimer>().timer = 3f;
		player.transform.position = new Vector3(3f, 0f, 0f);
		Host.Frame();
		Host.Frame();
		Assert.True(find<SphereCollider>("Magnet").enabled);
		Assert.Equal(1, StarPoints.NumCoinCollected);
		Assert.Equal("200", text("HUD_Score"));
		Host.Run(1.1f);
		// After 1.1 s the HUD counter shows 3 with the magnet icon, and two seconds later it shows
		// 1. One more second turns the magnet off and removes the power-up HUD.
		Assert.Equal("3", text("HUD_PowerUpTime"));
		Assert.NotNull(GameObject.Find("HUD_Magnet"));
		Assert.Null(GameObject.Find("HUD_Skate"));
		Host.Run(2f);
		Assert.Equal("1", text("HUD_PowerUpTime"));
		Host.Run(1f);
		Assert.False(find<SphereCollider>("Magnet").enabled);
		Assert.Null(GameObject.Find("HUD_PowerUp"));
		// Two 2-second pickups 1.5 s apart: the second must restart the timer, so 1.7 s after it
		// the magnet is still on and the HUD shows 2.
		foreach(float wait in new float[] { 1.5f, 1.7f }) {
			trigger("MagnetPowerUp", 3f, 0f, "MagnetPowerUp").AddComponent<PowerUpTimer>().timer = 2f;
			Host.Run(wait);
		}
		Assert.True(find<SphereCollider>("Magnet").enabled);
		Assert.Equal("2", text("HUD_PowerUpTime"));
	}

	/// <summary>
	/// Searches for the first seed whose first System.Random draw from 0 to 9 is below 8 when plus
	/// is true, or 8 or more when plus is false. It then seeds Unity's Random with that seed, so
	/// the box takes the chosen outcome. For example, if seed 0 draws 9 and plus is true, the loop
	/// moves on to seed 1.
	/// </summary>
	static GameObject mysteryBox(float x, bool plus) {
		int seed = 0;
		while((new System.Random(seed).Next(0, 10) < 8) == !plus) {
			seed++;
		}
		UnityEngine.Random.seed = seed;
		GameObject box = trigger("MysteryBox", x, 0f, "MysteryBox");
		// The Animator and DestroyByTime start disabled. Collecting the box must enable the
		// animator, and the box must be gone about 1 s later.
		box.AddComponent<Animator>().enabled = false;
		DestroyByTime timer = box.AddComponent<DestroyByTime>();
		timer.time = 1f;
		timer.enabled = false;
		return box;
	}

	[Fact]
	public void J9_mysteryBoxAddsOrTakesTenThousandNeverBelowZero() {
		GameObject player = level();
		// A taking box at score 0 leaves the score at 0, never negative. A giving box then adds
		// 10000, and the count covers both boxes.
		GameObject box = mysteryBox(3f, false);
		player.transform.position = new Vector3(3f, 0f, 0f);
		Host.Frame();
		Assert.Equal("0", text("HUD_Score"));
		Assert.True(box.GetComponent<Animator>().enabled);
		mysteryBox(25f, true);
		player.transform.position = new Vector3(25f, 0f, 0f);
		Host.Frame();
		Assert.Equal("10000", text("HUD_Score"));
		Assert.Equal(2, PowerUpController.NumMysteryBoxCollected);
		Host.Run(1.1f);
		Assert.True(box == null);
	}

	/// <summary>
	/// Places a skate pickup with the given duration in seconds and moves the player onto it. After
	/// one frame it returns the board object, which takes over from the player.
	/// </summary>
	static GameObject skate(GameObject player, float x, int seconds) {
		trigger("Skate_PowerUp", x, 0f).AddComponent<SkateTime>().skateEndTime = seconds;
		player.transform.position = new Vector3(x, 0f, 0f);
		Host.Frame();
		return GameObject.Find("PlayerSkateBoard");
	}

	[Fact]
	public void J10_skateboardRidesJumpsLevelsIgnoresDamageThenHandsBack() {
		GameObject player = level();
		GameObject board = skate(player, 3f, 3);
		// While skating, the player object is gone or inactive and the joystick is hidden.
		Assert.True(player == null || !player.activeSelf);
		Assert.Null(GameObject.Find("JoyStick"));
		Host.Run(0.5f);
		// The board cruises at 7 along x, and damage is ignored, so six hearts remain.
		Assert.Equal(7f, board.rigidbody.velocity.x, 1);
		hurt(3);
		Assert.Equal(6, hearts());
		Host.Run(0.6f);
		// The HUD shows the skate icon and its countdown, not the magnet.
		Assert.Equal("3", text("HUD_PowerUpTime"));
		Assert.NotNull(GameObject.Find("HUD_Skate"));
		Assert.Null(GameObject.Find("HUD_Magnet"));
		jump();
		Assert.True(board.rigidbody.velocity.y > 5f);
		Host.Run(0.2f);
		// A 30-degree tilt is levelled back to upright, w 1, within one frame.
		board.transform.rotation = Quaternion.Euler(0f, 0f, 30f);
		Host.Frame();
		Assert.Equal(1f, board.transform.rotation.w, 3);
		// When the 3 s run ends, the player is active again, the board is hidden and the joystick
		// is back. The player is placed near the board's position, about 3 + 7 × 3 = 24.
		Host.Run(2f);
		Assert.True(player.activeSelf && !board.activeSelf);
		Assert.NotNull(GameObject.Find("JoyStick"));
		Assert.InRange(player.transform.position.x, 23f, 26f);
	}

	[Fact]
	public void J11_loopPathPushesTheBoardSwapsLayersAndGatesThenMovesOn() {
		GameObject player = level();
		// The gates and the front objects are shared by three CirclePathController triggers at x
		// 6, 10 and 14. The end gate starts hidden.
		GameObject[] gates = { Level1.make("StartGate", 0f, 0f), Level1.make("EndGate", 0f, 0f) };
		GameObject[] front = { Level1.make("Front1", 0f, 0f), Level1.make("Front2", 0f, 0f) };
		front[0].AddComponent<SpriteRenderer>();
		front[1].AddComponent<SpriteRenderer>();
		gates[1].SetActive(false);
		for(int i = 0; i < 3; i++) {
			CirclePathController path = trigger("Trigger_" + i, 6f + 4f * i, 0f).AddComponent<CirclePathController>();
			path.startGate = gates[0];
			path.endGate = gates[1];
			path.backToFrontObject = front;
		}
		GameObject board = skate(player, 3f, 10);
		// Frames run until the board passes x 10.5, the second trigger. There it must be pushed
		// above its cruising speed of 7, and the start gate must be showing.
		while(board.transform.position.x < 10.5f) {
			Host.Frame();
		}
		Assert.True(board.rigidbody.velocity.x > 7.2f);
		Assert.True(gates[0].activeSelf);
		// Past x 12, the front objects sort into ForeGround and the gates swap. A second later the
		// speed is back to 7.
		while(board.transform.position.x < 12f) {
			Host.Frame();
		}
		Assert.Equal("ForeGround", front[1].renderer.sortingLayerName);
		Assert.True(!gates[0].activeSelf && gates[1].activeSelf);
		Host.Run(1f);
		Assert.Equal(7f, board.rigidbody.velocity.x, 1);
	}

	[Fact]
	public void J12_hitsHideHeartsFromTheTopAndTheLastOneKills() {
		soundOn();
		GameObject player = level();
		// Two hits hide the top two hearts, HUD_Life6 and HUD_Life5.
		hurt(2);
		Assert.Equal(4, hearts());
		Assert.Null(GameObject.Find("HUD_Life6"));
		Assert.Null(GameObject.Find("HUD_Life5"));
		find<HUDController>("HUD").resetHealth();
		Assert.Equal(6, hearts());
		// resetHealth shows six hearts again, but four more hits still empty them, because the two
		// earlier hits still count.
		hurt(4);
		Assert.Equal(0, hearts());
		// Death plays Loss, sets the dead state and moves the game to GAME_BUY_LIFE.
		Assert.Equal("Loss", effects.clip.name);
		Assert.Equal(PlayerActionStates.PLAYER_ACTION_DEAD, player.GetComponent<PlayerActionController>().getPlayerState());
		Assert.Equal(GameStates.GAME_BUY_LIFE, find<GameController>("GameController").getGameState());
	}

	/// <summary>
	/// Sets the score, 20 saved seconds and Revival_1, plays for 1 s so the clock reads 00:21, and
	/// then kills the player with six hits. The extra frame lets the death handling run.
	/// </summary>
	static void dieWith(int score) {
		PlayerPrefs.SetInt("totalLevelScore", score);
		PlayerPrefs.SetInt("currLevelTime", 20);
		PlayerPrefs.SetString("currRevivalCheckPoint", "Revival_1");
		level();
		Host.Run(1f);
		hurt(6);
		Host.Frame();
	}

	[Fact]
	public void J13_buyingALifeRevivesAtTheCheckPointWithTheClockGoingOn() {
		// A score of 3000 is enough to be offered a life. Buying it leaves 500, revives the player
		// at Revival_1 (x 15) and keeps the clock at 00:21.
		dieWith(3000);
		Assert.NotNull(GameObject.Find("LifeRevival"));
		click("BTN_Yes");
		Host.Frame();
		GameObject player = GameObject.Find("PlayerAction");
		Assert.Equal("500", text("HUD_Score"));
		Assert.Equal(15f, player.transform.position.x, 1);
		Assert.Equal("00:21", text("HUD_Time"));
	}

	[Fact]
	public void J13_declineRestartsWithTheScoreAndNoEnoughScoreRestartsAlone() {
		// Declining keeps the 3000 score and restarts at x 0 with the clock reset.
		dieWith(3000);
		click("BTN_No");
		Host.Frame();
		Assert.Equal("3000", text("HUD_Score"));
		Assert.Equal("00:00", text("HUD_Time"));
		Assert.Equal(0f, GameObject.Find("PlayerAction").transform.position.x, 1);
		Host.Reset();
		// With 2500, no offer appears, and the level restarts by itself after about a second with
		// the score kept.
		dieWith(2500);
		Assert.Null(GameObject.Find("LifeRevival"));
		Host.Run(1.1f);
		Assert.Equal("2500", text("HUD_Score"));
		Assert.Equal("00:00", text("HUD_Time"));
		Assert.Equal(0f, GameObject.Find("PlayerAction").transform.position.x, 1);
	}

	[Fact]
	public void J14_checkPointsSaveOnceForTheLayer8PlayerOnly() {
		GameObject player = level();
		GameObject checkPoint = trigger("CheckPoint_1", 5f, 0f);
		checkPoint.AddComponent<CheckPoints>();
		GameObject chicken = GameObject.Find("Chicken");
		// The chicken reaching the check point saves nothing, and the pref stays CheckPoint_Start.
		chicken.transform.position = new Vector3(5f, 0f, 0f);
		Host.Run(0.5f);
		Assert.Equal("CheckPoint_Start", PlayerPrefs.GetString("currentCheckPoint"));
		Assert.True(checkPoint.collider.enabled);
		// Walking for 2.2 s from x 0 reaches the check point. It saves CheckPoint_1 and Revival_1
		// and turns its own collider off. Reaching x 40 later does not overwrite it.
		walk(2.2f);
		Assert.Equal("CheckPoint_1", PlayerPrefs.GetString("currentCheckPoint"));
		Assert.False(checkPoint.collider.enabled);
		Assert.Equal("Revival_1", PlayerPrefs.GetString("currRevivalCheckPoint"));
		player.transform.position = new Vector3(40f, 0f, 0f);
		Host.Frame();
		Assert.Equal("CheckPoint_1", PlayerPrefs.GetString("currentCheckPoint"));
	}

	/// <summary>
	/// Plays one second, then moves the player to the level end at x 40 for one frame.
	/// </summary>
	static void complete() {
		PlayerPrefs.SetInt("totalLevelScore", 1234);
		Host.Run(1f);
		GameObject.Find("PlayerAction").transform.position = new Vector3(40f, 0f, 0f);
		Host.Frame();
	}

	[Fact]
	public void J15_levelCompleteCheersStopsMusicThenShowsThePanel() {
		soundOn();
		level();
		complete();
		// Completion shows the Happy face, runs the CheckPoint_End animator, stops the music and
		// plays Complete.
		Assert.NotNull(GameObject.Find("Happy"));
		Assert.True(find<Animator>("CheckPoint_End").enabled);
		Assert.False(music.isPlaying);
		Assert.Equal("Complete", effects.clip.name);
		// The completion panel appears between 1.9 and 2.1 s later. It replaces the HUD camera and
		// shows zero counts.
		Host.Run(1.9f);
		Assert.Null(GameObject.Find("LevelCompletion"));
		Host.Run(0.2f);
		Assert.Null(GameObject.Find("Camera_HUD"));
		Assert.Equal("0", text("Text_Score"));
		Assert.Equal("= 0", text("Text_Mysteries"));
		Assert.Equal("= 0", text("Text_Coins"));
	}

	/// <summary>
	/// Sets the current level and the start check point pref, completes the level, waits past the
	/// panel delay and clicks a button seen by Camera_Completion.
	/// </summary>
	static void completeAndClick(int currentLevel, string button) {
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		PlayerPrefs.SetInt("isStartCheckPoint", 1);
		level();
		complete();
		Host.Run(2.1f);
		click(button, "Camera_Completion");
	}

	[Fact]
	public void J16_nextLoadsTheFollowingLevelWithProgressReset() {
		// Next from level 1 loads Level2, stores 2 and clears isStartCheckPoint.
		completeAndClick(1, "Button_Next");
		Assert.Equal("Level2", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
		Assert.Equal(0, PlayerPrefs.GetInt("isStartCheckPoint"));
	}

	[Fact]
	public void J16_afterTheTenthComesTheVideoAndHomeAndRetryLoadTheirScenes() {
		// After level 10, Next loads ComleteVideo. Home loads MainMenu, and Retry reloads Level1
		// with its HUD camera.
		completeAndClick(10, "Button_Next");
		Assert.Equal("ComleteVideo", Application.loadedLevelName);
		Host.Reset();
		completeAndClick(3, "Button_Home");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Reset();
		completeAndClick(3, "Button_Retry");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("Camera_HUD"));
	}

	[Fact]
	public void J16_shareSendsTheScreenshotPathOnce() {
		// Share writes screenshot.png under persistentDataPath within half a second. It passes
		// that path to shareImage exactly once among the recorded AndroidJavaObject calls.
		completeAndClick(1, "Button_Share");
		Host.Run(0.5f);
		string path = Application.persistentDataPath + "/screenshot.png";
		Assert.True(System.IO.File.Exists(path));
		Assert.Single(AndroidJavaObject.calls.FindAll(c => c.EndsWith(".shareImage(" + path + ")")));
	}

	[Fact]
	public void J17_pauseFreezesAndResumesRetryAndExitLoadTheirScenes() {
		GameObject player = level();
		// The pause button toggles timeScale between 0 and 1 and shows or hides PauseMenu. Retry
		// sets timeScale back to 1 and reloads Level1, destroying the old player.
		click("HUD_BTN_Pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(GameObject.Find("PauseMenu"));
		click("HUD_BTN_Pause");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("PauseMenu"));
		click("HUD_BTN_Pause");
		click("HUD_BTN_Retry");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(player == null);
		Assert.Equal("Level1", Application.loadedLevelName);
		// One frame after the reload lets the new HUD exist before it is pressed. Exit then loads
		// MainMenu.
		Host.Frame();
		click("HUD_BTN_Pause");
		click("Pause_BTN_Exit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J17_escapeLeavesForTheMenuEvenWhenPaused() {
		level();
		click("HUD_BTN_Pause");
		// Escape loads MainMenu even while the game is paused with timeScale at 0.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	/// <summary>
	/// Serves as the buttons' delegate. buttonCallBack keeps the last button object passed to it.
	/// </summary>
	class Recorder : MonoBehaviour {
		public GameObject pressed;

		private void buttonCallBack(GameObject button) {
			pressed = button;
		}
	}

	[Fact]
	public void J18_buttonShowsItsPressedLookAndCallsBackOnlyWhenReleasedOverIt() {
		level();
		Recorder recorder = Level1.make("Recorder", 0f, 0f).AddComponent<Recorder>();
		Buttons button = Level1.button("Test_BTN", 0f, 103f, null, recorder.gameObject);
		button.buttonNormal = new Sprite();
		button.buttonPressed = new Sprite();
		Host.Frame();
		// Pressing shows buttonPressed. Releasing over the button calls back with it and restores
		// buttonNormal.
		press("Test_BTN");
		Assert.Same(button.buttonPressed, button.GetComponent<SpriteRenderer>().sprite);
		release();
		Assert.Same(button.gameObject, recorder.pressed);
		Assert.Same(button.buttonNormal, button.GetComponent<SpriteRenderer>().sprite);
		recorder.pressed = null;
		press("Test_BTN");
		// Moving finger 5 to screen point (1, 1) before release takes it off the button, so the
		// release calls nothing.
		Host.Touch(5, 1f, 1f);
		Host.Frame();
		release();
		Assert.Null(recorder.pressed);
	}

	[Fact]
	public void J18_spritelessButtonTintsAndADisabledButtonIgnoresTouches() {
		level();
		Recorder recorder = Level1.make("Recorder", 0f, 0f).AddComponent<Recorder>();
		GameObject plain = Level1.make("Plain_BTN", 0f, 103f);
		// The plain button has no SpriteRenderer, so it tints its material gray while pressed and
		// white again on release.
		Level1.body<BoxCollider>(plain, 17, true);
		plain.AddComponent<MeshRenderer>();
		plain.AddComponent<Buttons>().buttonDelegate = recorder.gameObject;
		Buttons disabled = Level1.button("Disabled_BTN", 3f, 103f, null, recorder.gameObject);
		disabled.buttonDisabled = new Sprite();
		Buttons drawn = Level1.button("Drawn_BTN", 6f, 103f, null, recorder.gameObject);
		Sprite art = drawn.GetComponent<SpriteRenderer>().sprite = new Sprite();
		Host.Frame();
		press("Plain_BTN");
		Assert.Equal(Color.gray, plain.renderer.materials[0].color);
		release();
		Assert.Equal(Color.white, plain.renderer.materials[0].color);
		// A disabled button shows buttonDisabled and ignores a full click.
		disabled.setEnabled(false);
		recorder.pressed = null;
		click("Disabled_BTN");
		Assert.Same(disabled.buttonDisabled, disabled.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(recorder.pressed);
		// Disabling and then enabling the drawn button, which has no buttonDisabled sprite set
		// here, leaves its own art in place.
		drawn.setEnabled(false);
		drawn.setEnabled(true);
		Assert.Same(art, drawn.GetComponent<SpriteRenderer>().sprite);
	}
}
