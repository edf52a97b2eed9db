/*
 * Moves the skateboard during the skate power-up. Update copies the rigidbody velocity and changes
 * it for the current state or a jump, and LateUpdate writes it back, so changes made between the
 * two survive. Collisions switch between steady forward motion and levelling out while airborne. A
 * one-second countdown started by initSkateTime hands control back to the on-foot player through
 * PlayerMainController.
 */
using UnityEngine;

public class PlayerSkateBoardController : MonoBehaviour {
	
	public WheelCollider backWheelCollider;
	public WheelCollider frontWheelCollider;

	private PlayerMainController playerMainController;
	private SkateBoardStates skateBoardState;
	
	private GameObject playerObject;

	private Vector3 skateBoardVelocity;
	
	private Quaternion skateStartRotation;
	private Quaternion skateEndRotation;
	
	private float skateSpeed;
	private int skateTime;
	
	private float progress;
	private float rotateZeroSpeed = 5.0f;

	// Use this for initialization
	void Start () {
		playerMainController = GameObject.Find("GameController").GetComponent<PlayerMainController>(); 

		skateEndRotation = Quaternion.Euler(Vector3.zero);
		
		initSkateBoardState(SkateBoardStates.SKATE_MOVE);
	}

	public void initSkateBoardState(SkateBoardStates state) {
		skateBoardState = state;
		
		Debug.Log ("skateBoardState: " + skateBoardState);

		switch(skateBoardState) {
		
		case SkateBoardStates.SKATE_ROTATE_ZERO:
			
			skateStartRotation = transform.rotation;
			progress = 0.0f; 
			
			break;
		case SkateBoardStates.SKATE_FOLLOW_PATH:
			skateSpeed = 0.0f;
			
			break;
		}
	}
	
	public void initSkateTime(int timeLeft) {
		skateTime = timeLeft;
		HUDController.getHudController().poweruptime = skateTime;
		// Ticks once a second after a one-second delay, so with 3 seconds left the switch back
		// happens about 3 seconds later.
		InvokeRepeating("updateSkateTime", 1.0f, 1.0f);
	}
	
	private void Update() {
		
		skateBoardVelocity = rigidbody.velocity;
		
		switch(skateBoardState) {
			
		case SkateBoardStates.SKATE_MOVE:
			skateBoardVelocity.x = 7.0f;
			break;

		case SkateBoardStates.SKATE_ROTATE_ZERO:
			// Quaternion.Lerp clamps progress, so at 5 per second the board reaches level in 0.2
			// seconds and then holds.
			progress += Time.deltaTime * rotateZeroSpeed;
			transform.rotation = Quaternion.Lerp(skateStartRotation, skateEndRotation, progress);
			break;

		case SkateBoardStates.SKATE_FOLLOW_PATH:
			skateSpeed += Time.deltaTime * 5.0f;
			rigidbody.AddForce(transform.right * skateSpeed, ForceMode.Acceleration);
			break;
		}
				
		if (Input.GetKey (KeyCode.Mouse0)) {
			for(int i = 0; i < Input.touchCount; ++i) {
				
				Touch touch = Input.GetTouch(i);

				// Unlike on foot, any touch on the right half tries to jump, whether or not it is
				// the joystick's finger.
				if(touch.position.x > Screen.width / 2) {
					makeSkateJump();
				}

			}
		}
	}

	private void updateSkateTime() {
		skateTime--;
		if (skateTime <= 0) {
			CancelInvoke("updateSkateTime");
			playerMainController.initPlayerMainState(PlayerMainStates.PLAYER_MAIN_ACTION);
		}
	}
	
	private void LateUpdate() {
		rigidbody.velocity = skateBoardVelocity;
	}

	/// <summary>
	/// Landing with either wheel grounded ends the levelling and resumes forward motion.
	/// </summary>
	void OnCollisionEnter(Collision other) {
		switch (skateBoardState) {

		case SkateBoardStates.SKATE_ROTATE_ZERO:
			if(backWheelCollider.isGrounded || frontWheelCollider.isGrounded) {
				initSkateBoardState(SkateBoardStates.SKATE_MOVE);
			}
			break;
		}
	}

	/// <summary>
	/// Losing contact with both wheels off the ground starts levelling out.
	/// </summary>
	void OnCollisionExit(Collision other) {
		switch(skateBoardState) {
		case SkateBoardStates.SKATE_MOVE:
			if(!backWheelCollider.isGrounded && !frontWheelCollider.isGrounded) {
				initSkateBoardState(SkateBoardStates.SKATE_ROTATE_ZERO);
			}
			break;
		}
	}
	
	private void makeSkateJump() {

		if(skateBoardState != SkateBoardStates.SKATE_FOLLOW_PATH) {

			if (backWheelCollider.isGrounded || frontWheelCollider.isGrounded) {		
				addJumpVelocity(6.5f);
			}
		}
	}
	
	private void addJumpVelocity(float velocityY) {
		skateBoardVelocity.y = velocityY;
	}
	
	/// <summary>
	/// Resyncs the cached velocity, so a velocity set on the rigidbody after Update is not undone
	/// by LateUpdate.
	/// </summary>
	public void updateSkateBoardVeloctiy() {
		skateBoardVelocity = rigidbody.velocity;
	}
}
