/*
 * Lowers the player's health by reduceValue and shows the sad expression when an object tagged
 * "Player" touches this object through a solid collision, a trigger or a particle hit. Start finds
 * the expression controller on the object named "PlayerExpressions", so that object must exist
 * when Start runs.
 */
using UnityEngine;

public class ReducePlayerHealth : MonoBehaviour {

	private PlayerExpressionController playerexpcontroller;

	public int reduceValue = 1;

	// Use this for initialization
	void Start () {
		
		playerexpcontroller = GameObject.Find("PlayerExpressions").GetComponent <PlayerExpressionController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag.Equals("Player")){
			PlayerMainController.getPlayerMainController().reduceHealth(reduceValue);
			
			playerexpcontroller.initPlayerExpressionState(PlayerExpressionStates.PLAYER_SAD);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag.Equals ("Player")) {
			PlayerMainController.getPlayerMainController().reduceHealth(reduceValue);
			
			playerexpcontroller.initPlayerExpressionState(PlayerExpressionStates.PLAYER_SAD);
		}
	}

	/// <summary>
	/// Here other is the object the particles hit, so its tag is read directly instead of through a
	/// Collider.
	/// </summary>
	void OnParticleCollision(GameObject other){
		if(other.tag.Equals("Player")){
			PlayerMainController.getPlayerMainController().reduceHealth(reduceValue);
			
			playerexpcontroller.initPlayerExpressionState(PlayerExpressionStates.PLAYER_SAD);
		}
	}
}
