/*
 * Swaps the player between an on-foot object and a skateboard object, moving the one being
 * activated to where the other was and pointing every camera at it. It also holds the on-foot
 * health and passes a death on to PlayerActionController. Start stores the instance in a static
 * field, which getPlayerMainController returns.
 */
using UnityEngine;
	
public class PlayerMainController : MonoBehaviour {

	public GameObject playerAction;
	public GameObject playerSkateBoard;

	private static PlayerMainController playerMainController;

	private HUDController hudController;

	private PlayerActionController playerActionController;
	private PlayerSkateBoardController playerSkateBoardController;
	
	private PlayerMainStates playerMainState;

	private int health;

	// Use this for initialization
	void Start () {	
		playerActionController = playerAction.GetComponent<PlayerActionController>();

		hudController = GameObject.Find("HUD").GetComponent<HUDController>();
		health = 6;
		
		playerMainState = PlayerMainStates.PLAYER_MAIN_ACTION;

		playerMainController = this;
	}
	
	/// <summary>
	/// skateTime is used only for the skate state. Returning to foot carries the board's position
	/// and velocity over before the board is deactivated, and re-enables the joystick that was
	/// hidden when the skate pickup was taken.
	/// </summary>
	public void initPlayerMainState(PlayerMainStates state, int skateTime = 0) {
		
		playerMainState = state;
		
		switch(state) {
			
		case PlayerMainStates.PLAYER_MAIN_ACTION:
			playerAction.SetActive(true);
			playerAction.transform.position = playerSkateBoard.transform.position;
			playerActionController.enableJoystick();
			playerActionController.setPlayerActionVelocity(playerSkateBoard.rigidbody.velocity);
			playerSkateBoard.SetActive(false);
			
			changeCameraFollowState(playerAction.transform);
			break;
			
		case PlayerMainStates.PLAYER_MAIN_SKATE:
			playerSkateBoard.transform.position = playerAction.transform.position;

			hudController.poweruptype = "skate";
			hudController.ispowerupactive = true;
			
			playerAction.SetActive(false);
			playerSkateBoard.SetActive(true);

			playerSkateBoardController = playerSkateBoard.GetComponent<PlayerSkateBoardController>();
			playerSkateBoardController.initSkateTime(skateTime);
			
			changeCameraFollowState(playerSkateBoard.transform);
			break;
		}
	}

	private void changeCameraFollowState(Transform cameraFollowTransform) {
		
		CameraController[] cameraControllers = FindObjectsOfType<CameraController>();
		for(int index = 0; index < cameraControllers.Length; index++) {
			// The same CAMERA_FOLLOW_SKATE state is used for both modes; only the followed
			// transform changes.
			cameraControllers[index].initCameraState(CameraState.CAMERA_FOLLOW_SKATE, cameraFollowTransform);
		}
		
	}

	public PlayerMainStates getPlayerMainState() {
		return playerMainState;
	}
	
	/// <summary>
	/// Damage counts only on foot; e.g. starting at 6, three hits of 2 give 4, 2, then 0, which
	/// updates the HUD and kills the player. Health is clamped at 0, so the HUD never gets a
	/// negative value.
	/// </summary>
	public void reduceHealth(int value) {

		switch (playerMainState) {

		case PlayerMainStates.PLAYER_MAIN_ACTION:
			health -= value;

			if(health <= 0) {
				health = 0;
				hudController.reduceHealth(health);
				playerActionController.initPlayerState(PlayerActionStates.PLAYER_ACTION_DEAD);
				return;
			}

			hudController.reduceHealth(health);
			Debug.Log("Health Reduced: " + health);
			break;

		case PlayerMainStates.PLAYER_MAIN_SKATE:
			Debug.Log ("Reduce the skate health");
			break;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static PlayerMainController getPlayerMainController() {
		return playerMainController;
	}

}
