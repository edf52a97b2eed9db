/*
 * Turns a trigger volume into the bat's chase zone. When the player enters, the linked bat
 * switches to chasing, and when the player leaves, the bat goes back to its patrol path.
 */
using UnityEngine;

public class BatChaseCollider : MonoBehaviour {
	public BatController batController;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag.Equals("Player") && batController != null) {
			batController.initBatStates(BatStates.BAT_FOLLOW_PLAYER);
		}
	}
	
	void OnTriggerExit(Collider other) {
		if(other.tag.Equals("Player") && batController != null) {
			batController.initBatStates(BatStates.BAT_MOVE_TO_PATH);
		}
	}
}
