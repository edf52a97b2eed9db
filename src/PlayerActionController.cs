/*
 * Drives the on-foot player. Touches on the right half of the screen trigger jumps, and an
 * externally set horizontal axis speeds up walking. FixedUpdate turns the current action state
 * into rigidbody velocity, then clamps the position to the horizontal range from initPlayerLimit.
 * Until that method runs, the range is zero to zero and x is pinned at 0. Collision callbacks keep
 * a contact count and ground flags, which gate jumping and the walk-to-idle slowdown, and switch
 * player–platform layer collision so platforms can be passed from below. Triggers handle the skate
 * pickup, which hands control to PlayerMainController, plus coins and scene levers.
 */
using UnityEngine;

public class PlayerActionController : MonoBehaviour {

	public GameController gameController;
	public HUDController hudController;

	public float MaxSpeed;
	public float IdleSpeedValue;

	public bool isJoyStick;

	private RollinRollJoyStick joyStick;

	private PlayerMainController playerMainController; 

	private PlayerActionStates state;

	/// <summary>
	/// Used as a range rather than a point: x is the lowest and y the highest allowed x position.
	/// </summary>
	private Vector2 playerLimit;
	
	private Transform activePlatform;
	
	private Vector3 lastPlatformVelocity;
	private Vector3 prevPlatformPosition;
	private float totalXMovement;

	public AudioClip efxJump;
	public AudioClip efxLoss;
	public AudioClip efxCoinCollect;
	
	/// <summary>
	/// Number of colliders currently touching the player; jump touches are ignored while it is
	/// zero.
	/// </summary>
	private int numOfCollisions;

	private float horizontalAxis;

	private float speed;
	private float idleSpeed;

	private bool isJumping;
	private bool isOnCanJumpCollider;
	private bool isCheckLayerIgnoreCollision;
	
	private bool leveron;
	private bool lever2on;

	// Use this for initialization
	void Start () {	

		state = PlayerActionStates.PLAYER_ACTION_IDLE;

		isJumping = false;
		isCheckLayerIgnoreCollision = true;
		isOnCanJumpCollider = false;

		activePlatform = null;
		numOfCollisions = 0;

		leveron = false;
		lever2on = false;

		playerMainController = GameObject.Find ("GameController").GetComponent<PlayerMainController>();
		joyStick = GameObject.Find ("JoyStick").GetComponent<RollinRollJoyStick> ();

		rigidbody.velocity = Vector3.zero;
	}
	
	public void initPlayerLimit() {

		// Outside Level11 the range runs from the start point to 2 units past CheckPoint_End; in
		// Level11 it is the visible screen width.
		if (!Application.loadedLevelName.Equals("Level11")) {

			// A nonzero flag means resume at a revival checkpoint, and the minimum then sits 1
			// unit left of where restartFromPreviousPosition placed the player.
			if(PlayerPrefs.GetInt("isStartCheckPoint") != 0) {
				restartFromPreviousPosition();
				playerLimit.x = transform.position.x - 1f;
			} else {
				// Otherwise the player is moved onto the saved checkpoint object and may walk up
				// to 2 units behind it.
				playerLimit.x = GameObject.Find (PlayerPrefs.GetString ("currentCheckPoint")).transform.position.x- 2f;
				transform.position = GameObject.Find(PlayerPrefs.GetString("currentCheckPoint")).transform.position;
			}
			playerLimit.y = GameObject.Find ("CheckPoint_End").transform.position.x + 2f;

		} else {
			// World x of the screen's left edge. The range is inset by half the sprite width on
			// each side and mirrored about x = 0, e.g. a left edge of -8 and half width 0.5 give
			// -7.5 to 7.5.
			Vector3 position = Camera.main.ScreenToWorldPoint (new Vector3(0, 0));
			SpriteRenderer playerSprite = GetComponent<SpriteRenderer>();
			playerLimit.x = position.x + playerSprite.bounds.extents.x;
			playerLimit.y = Mathf.Abs (position.x) - playerSprite.bounds.extents.x;
		}
	}
	
	public PlayerActionStates getPlayerState() {
		return state;
	}

	public void initPlayerState(PlayerActionStates state) {
		this.state = state;

		Vector3 velocityTemp = rigidbody.velocity;

		switch(state) {

		case PlayerActionStates.PLAYER_ACTION_IDLE:
			break;

		case PlayerActionStates.PLAYER_ACTION_WALK:
			// Seeds the walk speed with the current x velocity, so acceleration continues from the
			// present motion instead of from zero.
			speed = velocityTemp.x;
			break;

		case PlayerActionStates.PLAYER_ACTION_WALK_TO_IDLE:
			// The slowdown step points against the motion: moving left (negative x) gets
			// +IdleSpeedValue, while moving right or standing still gets -IdleSpeedValue.
			if (velocityTemp.x < 0) {
				idleSpeed = IdleSpeedValue;
			} else {
				idleSpeed = -IdleSpeedValue;
			}
			break;

		case PlayerActionStates.PLAYER_ACTION_DEAD:
			SoundManager.PlaySFX(efxLoss);
			gameController.initGameStates(GameStates.GAME_BUY_LIFE);
			break;
		}
	}

	// Update is called once per frame
	void Update () {
		
		if (gameController.getGameState () != GameStates.GAME_START) {
			return;
		}
		
		if (gameController.getIsGamePaused ()) {
			return;
		}

		// A touch makes a jump only if the body is not rising faster than 3, something is in
		// contact, the finger is not the joystick's, and it lies on the right half of the screen.
		// makePlayerJump still checks for ground below.
		if (Input.GetKey (KeyCode.Mouse0)) {
			for(int i = 0; i < Input.touchCount; ++i) {
				
				Touch touch = Input.GetTouch(i);

				if(rigidbody.velocity.y <= 3.0f) {
					if(numOfCollisions != 0) {
						if(touch.fingerId != joyStick.getFingerId()) {
							if(touch.position.x > Screen.width / 2) {
								makePlayerJump();
							}
						}
					}
				}
			}
		}
	}

	void FixedUpdate () {
		
		if (gameController.getGameState () != GameStates.GAME_START) {
			return;
		}
		
		if (gameController.getIsGamePaused ()) {
			return;
		}

		Vector3 velocityTemp = rigidbody.velocity;

		// While rising or at rest, collisions between the player and platform layers are ignored,
		// so platforms can be passed from below. When falling, they are turned back on once a ray
		// from just under the collider finds a platform within 0.5 units. The check is off while
		// standing on a platform, so zero vertical speed there does not drop the player through.
		if (isCheckLayerIgnoreCollision) {
			if (velocityTemp.y < 0) {
				RaycastHit hit;
				Vector3 pos = transform.position;
				pos.y = collider.bounds.min.y - 0.01f;
				if (Physics.Raycast (pos, Vector3.down, out hit, 0.5f)) {
					if (hit.collider.gameObject.layer == GameConstants.LAYER_PLATFORM) {
						Physics.IgnoreLayerCollision (GameConstants.LAYER_PLAYER, GameConstants.LAYER_PLATFORM, false);
					}
				}
			} else {
				Physics.IgnoreLayerCollision (GameConstants.LAYER_PLAYER, GameConstants.LAYER_PLATFORM, true);
			}
		}
				
		if(state == PlayerActionStates.PLAYER_ACTION_WALK) {

			// Each step adds a quarter of the axis, e.g. axis 1 with MaxSpeed 5 reaches full speed
			// after 20 fixed steps from rest.
			speed += horizontalAxis / 4.0f;
			speed = Mathf.Clamp(speed, -MaxSpeed, MaxSpeed);
			velocityTemp.x = speed;

		} else if(state == PlayerActionStates.PLAYER_ACTION_WALK_TO_IDLE) {

			// The slowdown pauses while jumping or on a can-jump collider. With speed 3 and
			// IdleSpeedValue 0.5, speed goes 2.5, 2, 1.5, 1, 0.5, 0; the last is within 0.25, so
			// the player stops and turns idle.
			if(!isJumping && !isOnCanJumpCollider) {
				speed += idleSpeed;
				velocityTemp.x = speed;
				
				if (Mathf.Abs(velocityTemp.x) <= 0.25) {
					velocityTemp.x = 0.0f;
					initPlayerState(PlayerActionStates.PLAYER_ACTION_IDLE);
				}
			}
		}
		
		// While idle on an active platform, the platform's displacement since the last step is
		// added as velocity so the player moves with it.
		if (activePlatform != null) {
			if (state == PlayerActionStates.PLAYER_ACTION_IDLE) {
				
				Vector3 newGlobalPlatformPoint = activePlatform.TransformPoint (Vector3.zero);
				
				totalXMovement += (newGlobalPlatformPoint - prevPlatformPosition).x;
				lastPlatformVelocity = (newGlobalPlatformPoint - prevPlatformPosition) / Time.deltaTime;
				
				velocityTemp.x += lastPlatformVelocity.x;
				
				prevPlatformPosition = newGlobalPlatformPoint;	
			}

		}
		
		rigidbody.velocity = velocityTemp;
		
		// Applied after the velocity so the player stays inside the initPlayerLimit range and
		// never goes above y = 5.
		Vector3 positionTemp = rigidbody.position;
		positionTemp.x = Mathf.Clamp (rigidbody.position.x, playerLimit.x, playerLimit.y);
		if(positionTemp.y > 5.0f) {
			positionTemp.y = 5.0f;
		}
		rigidbody.position = positionTemp;
	}

	/// <summary>
	/// Casts down from points a quarter of the sprite's width left and right of centre, reaching
	/// 0.01 past half the collider height. A hit from either ray allows the jump, so standing on an
	/// edge still counts.
	/// </summary>
	private void makePlayerJump() {

		Vector3 vectorLeft = transform.position;
		vectorLeft.x = vectorLeft.x - renderer.bounds.extents.x / 2;

		Vector3 vectorRight = transform.position;
		vectorRight.x = vectorRight.x + renderer.bounds.extents.x / 2;

		bool hitLeft = Physics.Raycast (vectorLeft, Vector3.down, collider.bounds.extents.y + 0.01f);
		bool hitRight = Physics.Raycast (vectorRight, Vector3.down, collider.bounds.extents.y + 0.01f);

		if ((hitLeft == true) || (hitRight == true)) {			
			SoundManager.PlaySFX(efxJump);
			addJumpVelocity (6.5f);
		}
	}

	/// <summary>
	/// Every contact is counted, but ground handling runs only when not rising faster than 3, so
	/// brushing a ledge on the way up does not end the jump. Moving platforms become the parent so
	/// the player rides them, and landing on a platform switches off the one-way check in
	/// FixedUpdate.
	/// </summary>
	void OnCollisionEnter(Collision other) {

		int layerIndex = other.gameObject.layer;
		numOfCollisions++;

		if(rigidbody.velocity.y <= 3.0f) {
			if ((layerIndex == GameConstants.LAYER_GROUND) || (layerIndex == GameConstants.LAYER_PLATFORM) || (layerIndex == GameConstants.LAYER_STATIC_COLLIDER) || (layerIndex == GameConstants.LAYER_CAN_JUMP)) {
				isJumping = false;
				
				if (other.gameObject.tag.Equals ("MovingPlatform")) {
					transform.parent = other.gameObject.transform;
				}
				
				if(layerIndex == GameConstants.LAYER_CAN_JUMP) {
					isOnCanJumpCollider = true;
				}

				if(layerIndex == GameConstants.LAYER_PLATFORM) {
					isCheckLayerIgnoreCollision = false;
				}
			}
		}
	}

	/// <summary>
	/// The count drops on every exit regardless of speed. Leaving a moving platform unparents the
	/// player and restores unit scale, and leaving a platform turns the one-way check back on.
	/// </summary>
	void OnCollisionExit(Collision other) {
		
		int layerIndex = other.gameObject.layer;
		numOfCollisions--;
		
		if ((layerIndex == GameConstants.LAYER_GROUND) || (layerIndex == GameConstants.LAYER_PLATFORM) || (layerIndex == GameConstants.LAYER_STATIC_COLLIDER) || (layerIndex == GameConstants.LAYER_CAN_JUMP)) {
			if (other.gameObject.tag.Equals ("MovingPlatform")) {
				activePlatform = null;
				transform.parent = null;
				transform.localScale = Vector3.one;
			}
			
			if(layerIndex == GameConstants.LAYER_CAN_JUMP) {
				isOnCanJumpCollider = false;
			}

			if(layerIndex == GameConstants.LAYER_PLATFORM) {
				isCheckLayerIgnoreCollision = true;
			}
		}
	}

	/// <summary>
	/// The skate pickup hides the joystick and asks PlayerMainController to switch to the
	/// skateboard for the time stored on the pickup, then removes the pickup.
	/// </summary>
	void OnTriggerEnter(Collider other) {

		Debug.Log ("other name: " + name);
		if (other.name.Equals ("Skate_PowerUp")) {
			state = PlayerActionStates.PLAYER_ACTION_WALK;
			joyStick.gameObject.SetActive(false);
			
			int skateEndingTime = other.gameObject.GetComponent<SkateTime>().getSkateEndTime();
			playerMainController.initPlayerMainState(PlayerMainStates.PLAYER_MAIN_SKATE, skateEndingTime);

			
			Destroy (other.gameObject);
		}

		if (other.tag.Equals ("Coins")) {
			SoundManager.PlaySFX(efxCoinCollect);
		}
		else if (other.gameObject.tag == "Lever") {
			if (leveron == false) {
				GameObject.Find ("Trigger_1").transform.Rotate (Vector3.forward, 30);
				iTween.RotateAdd (GameObject.Find ("Pipe_Cap"), new Vector3 (0, 0, -90), 3F);
				GameObject.Find ("Pipe_Cap").GetComponent<BoxCollider> ().enabled = false;
				leveron = true;
			}
			else {
				GameObject.Find ("Trigger_1").transform.Rotate (Vector3.back, 30);
				iTween.RotateAdd (GameObject.Find ("Pipe_Cap"), new Vector3 (0, 0, 90), 3F);
				leveron = false;
			}
		}

		// Trigger_2 works once: it starts the belt's animation and collider, then disables its own
		// collider so it cannot fire again.
		if (other.gameObject.name == "Trigger_2" && lever2on == false) {
			other.gameObject.transform.Rotate (Vector3.forward, 30);
			GameObject.Find ("Belt").GetComponent<Animator>().enabled = true;
			GameObject.Find ("Belt").GetComponent<CapsuleCollider>().enabled = true;
			lever2on = true;
			other.gameObject.GetComponent<BoxCollider> ().enabled = false;
		}
	}

	/// <summary>
	/// Replaces rather than adds to vertical velocity, so several calls in one frame still give one
	/// jump height. isJumping holds the walk slowdown until OnCollisionEnter clears it.
	/// </summary>
	public void addJumpVelocity(float velocityY) {
		Vector3 velocityTemp = rigidbody.velocity;
		isJumping = true;
		velocityTemp.y = velocityY;
		rigidbody.velocity = velocityTemp;
	}

	public void setHorizontalAxis(float value) {
		horizontalAxis = value;
	}
	
	public void enableJoystick() {
		joyStick.gameObject.SetActive (true);
	}
	
	public void setPlayerActionVelocity(Vector3 velocity) {
		rigidbody.velocity = velocity;
	}
	
	/// <summary>
	/// Takes the first BoxCollider under RevivalCheckPoints whose object name matches the saved
	/// name; with no match the player goes to the world origin.
	/// </summary>
	private void restartFromPreviousPosition() {
		
		string currRevivalCheckPoint = PlayerPrefs.GetString ("currRevivalCheckPoint");
		Vector3 positionTemp = Vector3.zero;
		
		BoxCollider[] revivalCheckPoints = GameObject.Find ("RevivalCheckPoints").GetComponentsInChildren<BoxCollider> ();
		
		for (int index = 0; index < revivalCheckPoints.Length; index++) {
			if (revivalCheckPoints[index].gameObject.name.Equals(currRevivalCheckPoint)) {
				positionTemp = revivalCheckPoints[index].gameObject.transform.position;
				break;
			}
		}
		
		transform.position = positionTemp;
	}

}
