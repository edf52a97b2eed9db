/*
 * Takes one health from the player on entering the trigger and again on every physics step they
 * stay inside it.
 */
using UnityEngine;

public class Trap : MonoBehaviour 
{
	void Start () {}
	void Update () {}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.tag == "Player") 
		{			
			// Player control
			PlayerMainController.getPlayerMainController().reduceHealth(1);
		}	
	}
	
	void OnTriggerStay (Collider other) {		
		if (other.gameObject.tag == "Player") 
		{			
			// Player control
			PlayerMainController.getPlayerMainController().reduceHealth(1);				
		}	
	}
}
