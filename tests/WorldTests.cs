/*
 * Tests for level objects built one at a time, inside a loaded level or in an empty scene: gates
 * and switches, levers, pistons and other props, simple movers, buoyancy, the player's face,
 * power-up spawning, the splash screen, music muting and HUD layout. Local helpers declare
 * animator states and bool transitions through the host, check the current state by hash, and
 * build gates and layer-9 pads. Most tests place the player at a spot, run the host for set times,
 * and read back states, transforms and collider flags.
 */
using UnityEngine;
using Xunit;

public class WorldTests : Play {

	// The host declares an animator's states (all 1 s long here) and its bool transitions.
	static Animator animator(GameObject o, string[] states, params object[] transitions) {
		Animator a = o.AddComponent<Animator>();
		foreach(string state in states) {
			a.AddState("Base Layer." + state, 1f);
		}
		// Transitions come in groups of four: from state, to state, bool name, and the value that
		// fires it. A count that is not a multiple of four runs past the array.
		for(int i = 0; i < transitions.Length; i += 4) {
			a.AddTransition("Base Layer." + transitions[i], "Base Layer." + transitions[i + 1], (string)transitions[i + 2], (bool)transitions[i + 3]);
		}
		return a;
	}

	static bool inState(Animator a, string state) {
		// The test passes the state name without the Base Layer prefix, and this method adds it
		// before hashing.
		return a.GetCurrentAnimatorStateInfo(0).nameHash == Animator.StringToHash("Base Layer." + state);
	}

	static GateController gate(string name, float x) {
		GameObject o = Level1.make(name, x, 5f);
		// isStart starts true, so the gate idles until something clears it. Run goes to ReverseRun
		// when isClose is true, and back to Idle when isStart is set again.
		animator(o, new string[] { "Idle", "Run", "ReverseRun" }, "Idle", "Run", "isStart", false,
			"Run", "ReverseRun", "isClose", true, "ReverseRun", "Idle", "isStart", true).SetBool("isStart", true);
		return o.AddComponent<GateController>();
	}

	static T pad<T>(string name, float x) where T : MonoBehaviour {
		// A 1-wide box on layer 9 at ground level, with a SpriteRenderer so that components which
		// swap sprites have one to change.
		GameObject o = solid(name, x, 0f, 1f, 9);
		o.AddComponent<SpriteRenderer>();
		return o.AddComponent<T>();
	}

	[Fact]
	public void J24_mainButtonOpensGatesInOrderAndAnEnemyClosesThemFromTheLast() {
		GameObject player = level();
		GateController[] gates = { gate("Gate1", 30f), gate("Gate2", 32f) };
		NextGateSwitch next = pad<NextGateSwitch>("Switch1", 20f);
		next.buttonSprite = new Sprite[] { new Sprite(), new Sprite() };
		// The switch serves gates[1] and starts hidden. Opening gates[0] must show it.
		next.gateController = gates[1];
		next.gameObject.SetActive(false);
		gates[0].nextGateSwitch = next.gameObject;
		gates[1].prevGateSwitch = next.gameObject;
		GateMainButtonController button = pad<GateMainButtonController>("MainButton", 12f);
		button.buttonSprite = new Sprite[] { new Sprite(), new Sprite() };
		button.gateController = gates;
		Host.Frame();
		// Standing on the main button for 1.6 s opens only the first gate. Five more seconds open
		// the second through the shown switch, which then shows its first sprite.
		player.transform.position = new Vector3(12f, 1.6f, 0f);
		Host.Run(1.6f);
		Assert.Same(button.buttonSprite[0], button.GetComponent<SpriteRenderer>().sprite);
		Assert.Equal(Level3GateState.L3_GATE_OPENED, gates[0].getGateState());
		Assert.Equal(Level3GateState.L3_GATE_CLOSED, gates[1].getGateState());
		Assert.True(next.gameObject.activeSelf);
		Host.Run(5f);
		Assert.Equal(Level3GateState.L3_GATE_OPENED, gates[1].getGateState());
		Assert.Same(next.buttonSprite[0], next.GetComponent<SpriteRenderer>().sprite);
		// Leaving the main button swaps it to its second sprite.
		player.transform.position = new Vector3(5f, 0f, 0f);
		Host.Frame();
		Assert.Same(button.buttonSprite[1], button.GetComponent<SpriteRenderer>().sprite);
		// An Enemy-tagged body on layer 12, placed on the main button, closes the last opened
		// gate, gates[1], and leaves gates[0] open. The player standing on the switch then starts
		// reopening it.
		GameObject enemy = Level1.make("Enemy", 12f, 1.6f);
		enemy.tag = "Enemy";
		Level1.body<BoxCollider>(enemy, 12);
		enemy.AddComponent<Rigidbody>();
		Host.Run(1.6f);
		Assert.Equal(Level3GateState.L3_GATE_CLOSED, gates[1].getGateState());
		Assert.Equal(Level3GateState.L3_GATE_OPENED, gates[0].getGateState());
		player.transform.position = new Vector3(20f, 1.6f, 0f);
		Host.Run(0.5f);
		Assert.Equal(Level3GateState.L3_GATE_OPENING, gates[1].getGateState());
	}

	[Fact]
	public void J24_gateOpenSlidesItsGateOutAndBackSixSecondsLater() {
		GameObject player = level();
		// With the player on the switch, the gate moves from y 3 to 6 within 1.5 s and is back at
		// 3 after 6.5 s more.
		GateOpen open = pad<GateOpen>("SlideSwitch", 12f);
		open.gate = Level1.make("SlideGate", 30f, 3f);
		open.startPoint = new Vector3(30f, 3f, 0f);
		open.endPoint = new Vector3(30f, 6f, 0f);
		open.timeDelay = 1f;
		Host.Frame();
		player.transform.position = new Vector3(12f, 1.6f, 0f);
		Host.Run(1.5f);
		Assert.Equal(6f, open.gate.transform.position.y);
		Host.Run(6.5f);
		Assert.Equal(3f, open.gate.transform.position.y);
	}

	[Fact]
	public void J25_leverTurnsThePipeCapBothWaysAndTheSecondLeverStartsTheBeltOnce() {
		GameObject player = level();
		trigger("Lever1", 14f, 0f, "Lever");
		GameObject handle = Level1.make("Trigger_1", 14f, 3f);
		GameObject cap = solid("Pipe_Cap", 16f, 3f, 1f, 11);
		GameObject belt = Level1.make("Belt", 30f, 3f);
		belt.AddComponent<Animator>().enabled = false;
		belt.AddComponent<CapsuleCollider>().enabled = false;
		GameObject second = trigger("Trigger_2", 25f, 0f);
		// Touching Lever1 for 3.1 s turns Trigger_1 to 30 degrees and Pipe_Cap to -90 degrees,
		// with the cap's collider off.
		player.transform.position = new Vector3(14f, 0f, 0f);
		Host.Run(3.1f);
		Assert.Equal(Quaternion.AngleAxis(30f, Vector3.forward).z, handle.transform.rotation.z, 3);
		Assert.Equal(Quaternion.AngleAxis(-90f, Vector3.forward).z, cap.transform.rotation.z, 3);
		Assert.False(cap.collider.enabled);
		// Stepping away and back turns the cap back to 0 degrees, and its collider stays off.
		player.transform.position = new Vector3(5f, 0f, 0f);
		Host.Frame();
		player.transform.position = new Vector3(14f, 0f, 0f);
		Host.Run(3.1f);
		Assert.Equal(0f, cap.transform.rotation.z, 3);
		Assert.False(cap.collider.enabled);
		// Reaching Trigger_2 enables the belt's animator and collider and turns off Trigger_2's
		// own collider, so it fires once.
		player.transform.position = new Vector3(25f, 0f, 0f);
		Host.Frame();
		Assert.True(belt.GetComponent<Animator>().enabled && belt.collider.enabled);
		Assert.False(second.collider.enabled);
	}

	[Fact]
	public void J26_pistonRunsWhilePressedAndReturnsAfterItsDelaySkullLaunches() {
		GameObject player = level();
		PistonController piston = pad<PistonController>("Piston", 12f);
		// Start goes to Run when Start is false, Run to End when End is true, End to ReverseRun
		// when End is false, and ReverseRun to Start when Start is true. Each state lasts 1 s.
		piston.animator = animator(piston.gameObject, new string[] { "Start", "Run", "End", "ReverseRun" }, "Start", "Run", "Start", false,
			"Run", "End", "End", true, "End", "ReverseRun", "End", false, "ReverseRun", "Start", "Start", true);
		piston.animator.SetBool("Start", true);
		piston.DelayTime = 1f;
		Host.Frame();
		// Standing on the piston runs it to End. Stepping off for 0.5 s and back keeps it at End.
		// After 0.9 s off it is still at End, but by 2.4 s off it is back at Start.
		player.transform.position = new Vector3(12f, 1.6f, 0f);
		Host.Run(1.5f);
		Assert.True(inState(piston.animator, "End"));
		player.transform.position = new Vector3(5f, 0f, 0f);
		Host.Run(0.5f);
		player.transform.position = new Vector3(12f, 1.6f, 0f);
		Host.Run(1.5f);
		Assert.True(inState(piston.animator, "End"));
		player.transform.position = new Vector3(5f, 0f, 0f);
		Host.Run(0.9f);
		Assert.True(inState(piston.animator, "End"));
		Host.Run(1.5f);
		Assert.True(inState(piston.animator, "Start"));
		SkullController skull = pad<SkullController>("Skull", 20f);
		animator(skull.gameObject, new string[] { "Idle", "Push" }, "Idle", "Push", "isPush", true, "Push", "Idle", "isPush", false);
		// The skull's top collider is its own box. Standing on it must launch the player upward
		// above 9 within a second and make the top a trigger for about a second.
		skull.topCollider = skull.collider;
		Host.Frame();
		player.transform.position = new Vector3(20f, 1.6f, 0f);
		Assert.True(until(() => player.rigidbody.velocity.y > 9f, 1f));
		Assert.True(skull.topCollider.isTrigger);
		Host.Run(1f);
		Assert.False(skull.topCollider.isTrigger);
	}

	[Fact]
	public void J26_pumpkinSquashesAndBouncesScareCrowTipsCactusShowsBeltPushes() {
		GameObject player = level();
		GameObject pumpkin = solid("Pumpkin", 12f, 0f, 1f, 11);
		pumpkin.AddComponent<PumpkinController>();
		GameObject crow = solid("ScareCrow", 20f, 0f, 1f, 11);
		crow.AddComponent<ScareCrowController>();
		CactusController cactus = Level1.make("Cactus", 30f, 0f).AddComponent<CactusController>();
		cactus.cactusObject = Level1.make("CactusArt", 30f, 0f).transform;
		cactus.cactusObject.gameObject.SetActive(false);
		L6BeltController belt = solid("Conveyor", 35f, 0f, 6f, 9).AddComponent<L6BeltController>();
		belt.player = player.rigidbody;
		Host.Frame();
		// Stomping the pumpkin bounces the player at 6.5. Within 0.3 s the pumpkin is squashed to
		// 0.75 in height and has become a trigger.
		Assert.True(stomp(player, pumpkin));
		Assert.Equal(6.5f, player.rigidbody.velocity.y, 1);
		Host.Run(0.3f);
		Assert.Equal(0.75f, pumpkin.transform.localScale.y, 2);
		Assert.True(pumpkin.collider.isTrigger);
		// Standing at x 19.05, next to the crow, for 1.1 s tips it -90 degrees about y and makes
		// it a trigger.
		player.transform.position = new Vector3(19.05f, 0f, 0f);
		Host.Run(1.1f);
		Assert.Equal(Quaternion.AngleAxis(-90f, Vector3.up).y, crow.transform.rotation.y, 3);
		Assert.True(crow.collider.isTrigger);
		// Reaching x 26 shows the cactus art. On the conveyor, the player is pushed at 6 along x.
		player.transform.position = new Vector3(26f, 0f, 0f);
		Host.Frame();
		Assert.True(cactus.cactusObject.gameObject.activeSelf);
		player.transform.position = new Vector3(32.6f, 1.6f, 0f);
		Host.Run(1.2f);
		Assert.Equal(6f, player.rigidbody.velocity.x);
	}

	[Fact]
	public void J27_moversSwingSlideTurnBobAndExpire() {
		// The swing follows x = 4 × (sin t + 1) / 2, between 0 and pos2.
		BackForth swing = Level1.make("Swing", 0f, 0f).AddComponent<BackForth>();
		swing.pos2 = new Vector3(4f, 0f, 0f);
		AxisMovement slide = Level1.make("Slide", 0f, 0f).AddComponent<AxisMovement>();
		slide.axis = Vector3.right;
		// Sliding 0.1 per 0.02 s frame gives 60 frames × 0.1 = 6 after 1.2 s. Turning 1.8 per
		// frame gives 60 × 1.8 = 108 degrees.
		slide.speed = 0.1f;
		AxisRotation turn = Level1.make("Turn", 0f, 0f).AddComponent<AxisRotation>();
		turn.axis = Vector3.forward;
		turn.speed = 1.8f;
		// Bob is a child of BobBase at y 3. Its expected y is 2 - 3 × (1 + sin 60°) / 2, with
		// 0.017453292 converting degrees to radians.
		UpDown bob = Level1.make("Bob", 0f, 2f, Level1.make("BobBase", 0f, 3f)).AddComponent<UpDown>();
		MoveObject[] movers = new MoveObject[2];
		for(int i = 0; i < 2; i++) {
			movers[i] = Level1.make("Mover" + i, 0f, 0f).AddComponent<MoveObject>();
			movers[i].endPoint = new Vector3(2f, 0f, 0f);
			movers[i].timeDelay = 1f;
			// After 1.2 s, the reverse mover sits at 1.6 and the forward one at 0.4. Brief, timed
			// at 1 s, is gone.
			movers[i].isReverseMovement = i == 0;
		}
		GameObject brief = Level1.make("Brief", 0f, 0f);
		brief.AddComponent<DestroyByTime>().time = 1f;
		Host.Run(1.2f);
		Assert.Equal(4f * (Mathf.Sin(Time.time) + 1f) / 2f, swing.transform.position.x, 3);
		Assert.Equal(6f, slide.transform.position.x, 1);
		Assert.Equal(Quaternion.AngleAxis(108f, Vector3.forward).z, turn.transform.rotation.z, 2);
		Assert.Equal(2f - 3f * (1f + Mathf.Sin(60f * 0.017453292f)) / 2f, bob.transform.position.y, 2);
		Assert.Equal(1.6f, movers[0].transform.position.x, 1);
		Assert.Equal(0.4f, movers[1].transform.position.x, 1);
		Assert.True(brief == null);
	}

	[Fact]
	public void J28_lightBodyFloatsUpAndSettlesAtTheWaterLevel() {
		// A crate starting 3 below the water level floats up and settles within 0.5 of it.
		// setWaterLevel(2) moves the settling point to 2.
		GameObject crate = Level1.make("Crate", 0f, -3f);
		crate.AddComponent<BoxCollider>();
		crate.AddComponent<Rigidbody>();
		Buoyancy buoyancy = crate.AddComponent<Buoyancy>();
		buoyancy.waterLevel = 0f;
		Host.Run(20f);
		Assert.InRange(crate.transform.position.y, -0.5f, 0.5f);
		buoyancy.setWaterLevel(2f);
		Host.Run(20f);
		Assert.InRange(crate.transform.position.y, 1.5f, 2.5f);
	}

	[Fact]
	public void J29_faceShowsOneExpressionIdlesEveryFifthSecondAndBlinksEveryTenth() {
		level();
		PlayerExpressionController face = find<PlayerExpressionController>("PlayerExpressions");
		// Exactly one expression child is shown at a time, starting with Blink.
		Assert.Equal(1, face.gameObject.GetComponentsInChildren<Transform>().Length - 1);
		Assert.NotNull(GameObject.Find("Blink"));
		Host.Run(3f);
		// HAPPY shows Happy. It ends within 2.5 s, leaving no child, and Blink is back by about
		// 10.5 s.
		face.initPlayerExpressionState(PlayerExpressionStates.PLAYER_HAPPY);
		Host.Frame();
		Assert.Equal(1, face.gameObject.GetComponentsInChildren<Transform>().Length - 1);
		Assert.NotNull(GameObject.Find("Happy"));
		Host.Run(2.5f);
		Assert.Equal(0, face.gameObject.GetComponentsInChildren<Transform>().Length - 1);
		Host.Run(5f);
		Assert.NotNull(GameObject.Find("Blink"));
	}

	[Fact]
	public void J30_powerUpMovesToARandomFreeSpawnPoint() {
		// Seed 3 fixes which of the four PowerUpSpawn points is chosen. The layer-11 rock near the
		// spawn at x 10 makes that point taken. The power-up lands at x 20 and stays there for the
		// next second.
		UnityEngine.Random.seed = 3;
		foreach(float x in new float[] { 0f, 10f, 20f, 30f }) {
			Level1.make("Spawn", x, 10f).tag = "PowerUpSpawn";
		}
		solid("Rock", 11f, 10f, 1f, 11);
		GameObject powerUp = solid("PowerUp", 0f, 0f, 1f, 0);
		powerUp.AddComponent<PowerUpPosition>();
		Host.Run(1f);
		Assert.Equal(new Vector3(20f, 10f, 0f), powerUp.transform.position);
		Assert.False(until(() => powerUp.transform.position.x != 20f, 1f));
	}

	[Fact]
	public void J31_splashLoadsTheMenuOnceWhenItsAnimationHasPlayed() {
		int loads = 0;
		// Host.Level counts loads of MainMenu. The 2 s Splash state must finish first, giving
		// exactly one load between 1.9 and 2.9 s.
		Host.Level("MainMenu", () => loads++);
		GameObject splash = Level1.make("Splash", 0f, 0f);
		splash.AddComponent<Animator>().AddState("Base Layer.Splash", 2f);
		splash.AddComponent<SplashScreenAnimationController>();
		Host.Run(1.9f);
		Assert.Equal(0, loads);
		Host.Run(1f);
		Assert.Equal(1, loads);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void J32_musicSwitchMutesAndUnmutesTheListedSources() {
		GameObject a = Level1.make("MusicA", 0f, 0f), b = Level1.make("MusicB", 0f, 0f), other = Level1.make("Other", 0f, 0f);
		a.AddComponent<AudioSource>();
		a.AddComponent<AudioSource>();
		b.AddComponent<AudioSource>();
		other.AddComponent<AudioSource>();
		BGMusicController music = Level1.make("MusicSwitch", 0f, 0f).AddComponent<BGMusicController>();
		music.bgmObjects = new GameObject[] { a, b };
		// muteBGMusic(false) mutes every AudioSource on the listed objects, including both on
		// MusicA, and leaves Other alone. muteBGMusic(true) unmutes them.
		music.muteBGMusic(false);
		Assert.True(a.GetComponents<AudioSource>()[1].mute && b.GetComponent<AudioSource>().mute);
		Assert.False(other.GetComponent<AudioSource>().mute);
		music.muteBGMusic(true);
		Assert.False(a.GetComponents<AudioSource>()[0].mute || b.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void J33_hudChildrenAreSpreadByTheCameraAspect() {
		GameObject hud = Level1.make("HUDCamera", 0f, 0f);
		hud.AddComponent<Camera>();
		GameObject child = Level1.make("Child", 2f, 3f);
		hud.AddComponent<RepositionHUDChild>().hudChild = new GameObject[] { child };
		Host.Frame();
		// Expected x is 2 × (1280 / 720) / 1.4222223, about 2.5. y stays at 3.
		Assert.Equal(2f * (1280f / 720f) / 1.4222223f, child.transform.position.x, 4);
		Assert.Equal(3f, child.transform.position.y);
	}
}
