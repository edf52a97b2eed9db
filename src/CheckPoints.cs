/*
 * Handles a check point trigger. The first player-layer object to enter turns the collider off and
 * stores the check point's name in PlayerPrefs, which CameraController reads for its left limit.
 * At CheckPoint_End it makes the player happy and sets the game to completed.
 */
using UnityEngine;

public class CheckPoints : MonoBehaviour {
	private GameController gameController;
	private Animator animator;
	private PlayerExpressionController playerexpcontroller;
	// Use this for initialization
	void Start () {
		gameController = GameObject.FindWithTag("GameController").GetComponent<GameController>();
		playerexpcontroller = GameObject.Find("PlayerExpressions").GetComponent<PlayerExpressionController>();
		animator = GetComponentInChildren<Animator>();
	}
	
	private void OnTriggerEnter(Collider other) {
		if(other.gameObject.layer != GameConstants.LAYER_PLAYER) {
			return;
		}
		// Turned off at once so the check point fires only once.
		collider.enabled = false;
		// Start and end names are not stored, so the saved value stays at the last middle check
		// point passed.
		if(!name.Equals("CheckPoint_Start") && !name.Equals("CheckPoint_End")) {
			PlayerPrefs.SetString("currentCheckPoint", name);
		}
		if(name.Equals("CheckPoint_End")) {
			if(animator) {
				animator.enabled = true;
			}
			playerexpcontroller.initPlayerExpressionState(PlayerExpressionStates.PLAYER_HAPPY);
			gameController.initGameStates(GameStates.GAME_COMPLETED);
		}
	}
}
