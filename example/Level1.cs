/*
 * Assembles one playable scene in code. make places an object at a world point, optionally under a
 * parent; body sets its layer and adds a collider; button adds a layer-17 trigger, a sprite and a
 * Buttons component aimed at the object that handles the press. Build wires the scripts together
 * by direct field assignment right after each AddComponent, so every link exists before the host
 * first calls Start on them.
 */
using UnityEngine;

/// <summary>
/// Builds a short level with the objects and names that the scripts look up: the host's part of
/// a scene. The tests build their levels with it too.
/// </summary>
public static class Level1 {

	/// <summary>
	/// x and y are world coordinates even for children: the HUD children below sit near y 102 to
	/// 104 while the HUD itself is at y 100.
	/// </summary>
	public static GameObject make(string name, float x, float y, GameObject parent = null) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0f);
		if(parent != null) {
			o.transform.parent = parent.transform;
		}
		return o;
	}

	public static T body<T>(GameObject o, int layer, bool isTrigger = false) where T : Collider {
		o.layer = layer;
		o.AddComponent<T>().isTrigger = isTrigger;
		return o.GetComponent<T>();
	}

	/// <summary>
	/// The delegate decides who handles the press: the HUD for pause, retry and exit, the
	/// GameController object for revival Yes and No, and the completion panel for its own buttons.
	/// </summary>
	public static Buttons button(string name, float x, float y, GameObject parent, GameObject buttonDelegate) {
		GameObject o = make(name, x, y, parent);
		body<BoxCollider>(o, 17, true);
		o.AddComponent<SpriteRenderer>();
		Buttons b = o.AddComponent<Buttons>();
		b.buttonDelegate = buttonDelegate;
		return b;
	}

	static TextMesh text(string name, float x, float y, GameObject parent) {
		return make(name, x, y, parent).AddComponent<TextMesh>();
	}

	static AudioClip clip(string name) {
		return new AudioClip { name = name };
	}

	public static void Build() {
		// An 80 by 1 box centred at (30, -1) spans x -10 to 70 with its top at y -0.5, under both
		// checkpoints at x 0 and 40.
		body<BoxCollider>(make("Ground", 30f, -1f), 9).size = new Vector3(80f, 1f, 1f);
		body<BoxCollider>(make("CheckPoint_Start", 0f, 0f), 0, true).size = new Vector3(1f, 10f, 1f);
		GameObject end = make("CheckPoint_End", 40f, 0f);
		body<BoxCollider>(end, 0, true).size = new Vector3(1f, 10f, 1f);
		end.AddComponent<Animator>().enabled = false;
		// The start checkpoint is fetched by name because only the end one is held in a variable,
		// so this depends on that exact name above.
		foreach(GameObject checkPoint in new GameObject[] { GameObject.Find("CheckPoint_Start"), end }) {
			checkPoint.AddComponent<CheckPoints>();
		}
		GameObject revivals = make("RevivalCheckPoints", 0f, 0f);
		// Revival_1 at x 15 lies between the coins at 6 and 10 and the chicken's limits at 18 and
		// 26.
		body<BoxCollider>(make("Revival_1", 15f, 0f, revivals), 0, true).gameObject.AddComponent<RevivalCollider>();

		GameObject player = make("PlayerAction", 0f, 0f);
		player.tag = "Player";
		body<BoxCollider>(player, 8);
		player.AddComponent<Rigidbody>();
		player.AddComponent<SpriteRenderer>();
		PlayerActionController action = player.AddComponent<PlayerActionController>();
		action.MaxSpeed = 8f;
		action.IdleSpeedValue = 0.5f;
		action.efxJump = clip("Jump");
		action.efxLoss = clip("Loss");
		action.efxCoinCollect = clip("Coin");
		player.AddComponent<PowerUpController>();
		body<SphereCollider>(make("Magnet", 0f, 0f, player), 0, true).size = new Vector3(6f, 6f, 1f);

		GameObject board = make("PlayerSkateBoard", 0f, 0f);
		board.tag = "Player";
		body<BoxCollider>(board, 8).size = new Vector3(2f, 0.5f, 1f);
		board.AddComponent<Rigidbody>();
		board.AddComponent<SpriteRenderer>().size = new Vector3(2f, 0.5f, 1f);
		PlayerSkateBoardController skate = board.AddComponent<PlayerSkateBoardController>();
		skate.backWheelCollider = body<WheelCollider>(make("BackWheel", -0.7f, -0.05f, board), 8);
		skate.frontWheelCollider = body<WheelCollider>(make("FrontWheel", 0.7f, -0.05f, board), 8);
		skate.backWheelCollider.size = skate.frontWheelCollider.size = new Vector3(0.4f, 0.4f, 1f);
		// The board is fully wired before being deactivated, so the level starts with only the
		// PlayerAction form active.
		board.SetActive(false);

		GameObject controller = make("GameController", 0f, 0f);
		controller.tag = "GameController";
		GameController game = controller.AddComponent<GameController>();
		PlayerMainController main = controller.AddComponent<PlayerMainController>();
		main.playerAction = player;
		main.playerSkateBoard = board;
		action.gameController = game;
		game.gameBgMusic = clip("Music");
		game.completeMusic = clip("Complete");

		GameObject mainCamera = make("Main Camera", 0f, 0f);
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		game.cameraController = mainCamera.AddComponent<CameraController>();
		// With depth 1 the HUD camera ranks above the main camera at the default 0 when a touch is
		// matched to an object, so HUD buttons are tried first.
		GameObject hudCamera = make("Camera_HUD", 0f, 100f);
		hudCamera.AddComponent<Camera>().depth = 1f;

		GameObject hud = make("HUD", 0f, 100f);
		HUDController hudController = hud.AddComponent<HUDController>();
		action.hudController = hudController;
		hudController.gameController = game;
		hudController.mainCamera = mainCamera.camera;
		hudController.hudCamera = hudCamera.camera;
		// Six life markers run from x -7.5 (i = 1) to -5 (i = 6) in 0.5 steps; Program.hearts
		// counts how many Find still returns.
		for(int i = 1; i <= 6; i++) {
			make("HUD_Life" + i, -8f + i * 0.5f, 104f, hud);
		}
		game.scoreText = text("HUD_Score", 0f, 104f, hud);
		game.timeText = text("HUD_Time", 4f, 104f, hud);
		hudController.coinHud = make("HUD_Coin", -1f, 104f, hud);
		hudController.healthBar = make("HUD_HealthBar", -6f, 104f, hud);
		hudController.EnemyHealthBar = make("HUD_EnemyBar", 6f, 103f, hud);
		hudController.EnemyHealthBar.AddComponent<SpriteRenderer>().size = new Vector3(3f, 0.5f, 1f);
		hudController.powerUpTimeContainer = make("HUD_PowerUp", -6f, 102f, hud);
		hudController.HUDMagnet = make("HUD_Magnet", -6f, 102f, hudController.powerUpTimeContainer);
		hudController.HUDSkate = make("HUD_Skate", -6f, 102f, hudController.powerUpTimeContainer);
		hudController.HUDMagnet.SetActive(false); hudController.HUDSkate.SetActive(false);
		hudController.powerUpTimeObject = text("HUD_PowerUpTime", -5f, 102f, hudController.powerUpTimeContainer).gameObject;
		button("HUD_BTN_Pause", 7f, 104f, hud, hud);
		hudController.pauseMenu = make("PauseMenu", 0f, 100f, hud);
		button("HUD_BTN_Retry", -2f, 100f, hudController.pauseMenu, hud);
		button("Pause_BTN_Exit", 2f, 100f, hudController.pauseMenu, hud);
		hudController.pauseMenu.SetActive(false);

		make("JoyStick", 0f, 0f).AddComponent<RollinRollJoyStick>();
		PlayerExpressionController face = make("PlayerExpressions", 0f, 0f).AddComponent<PlayerExpressionController>();
		face.PlayerSadAnim = make("Sad", 0f, 0f, face.gameObject);
		face.PlayerHappyAnim = make("Happy", 0f, 0f, face.gameObject);
		face.PlayerAngryAnim = make("Angry", 0f, 0f, face.gameObject);
		face.PlayerBlinkAnim = make("Blink", 0f, 0f, face.gameObject);
		face.PlayerHappytoNormAnim = make("HappyToNorm", 0f, 0f, face.gameObject);
		face.PlayerAngrytoNormAnim = make("AngryToNorm", 0f, 0f, face.gameObject);

		GameObject revival = make("LifeRevival", 0f, 98f);
		button("BTN_Yes", -2f, 98f, revival, controller);
		button("BTN_No", 2f, 98f, revival, controller);

		foreach(float x in new float[] { 6f, 10f }) {
			// Both coins share the name Coin, so a lookup by name returns just one of them.
			GameObject coin = make("Coin", x, 0f);
			coin.tag = "Coins";
			body<BoxCollider>(coin, 0, true);
			coin.AddComponent<StarPoints>();
		}
		// The chicken is alone on layer 12; Program presses finger 1 once the chicken is 11 units
		// or less ahead of the player.
		GameObject chicken = make("Chicken", 22f, 0f);
		body<BoxCollider>(chicken, 12);
		chicken.AddComponent<Rigidbody>();
		chicken.AddComponent<Animation>();
		ChickenController enemy = chicken.AddComponent<ChickenController>();
		enemy.speed = 1f;
		enemy.leftLimitX = 18f;
		enemy.rightLimitX = 26f;

		GameObject panel = make("LevelCompletion", 0f, 200f);
		LevelCompletion completion = panel.AddComponent<LevelCompletion>();
		completion.textScore = text("Text_Score", 0f, 202f, panel);
		completion.textNumMysteryCollected = text("Text_Mysteries", 0f, 201f, panel);
		completion.textNumCoinsCollected = text("Text_Coins", 0f, 200f, panel);
		// Depth 2 makes this camera the highest of the three, so the panel's buttons are tried
		// first whenever it is active.
		make("Camera_Completion", 0f, 200f, panel).AddComponent<Camera>().depth = 2f;
		button("Button_Next", -3f, 198f, panel, panel);
		button("Button_Home", -1f, 198f, panel, panel);
		button("Button_Retry", 1f, 198f, panel, panel);
		button("Button_Share", 3f, 198f, panel, panel);
		game.levelCompletion = panel;
		// Built complete and then deactivated; Program's loop ends when Find returns this panel,
		// which relies on Find skipping inactive objects until the game shows it.
		panel.SetActive(false);
	}
}
