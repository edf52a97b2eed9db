/*
 * Keeps this trigger under the player's x position, with its own y and z unchanged, and takes 6
 * health from the player on contact.
 */
using UnityEngine;
using System.Collections;

public class KillTrigger : MonoBehaviour 
{
	
	Transform player;
	
	void Start () 
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update () 
	{
		// Unity objects test false once destroyed, so the trigger stops following if the player is
		// gone.
		if (player)
		{
			Vector3 position = this.transform.position;
			position.x = player.position.x;
			this.transform.position = position;
		}
	}
	
	void OnTriggerEnter (Collider other) {		
		if (other.gameObject.tag == "Player") 
		{			
			// Player control
			PlayerMainController.getPlayerMainController().reduceHealth(6);
		}	
	}
	
	/// <summary>
	/// Reloads the current level after two seconds.
	/// </summary>
	IEnumerator ReloadGame() {			
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel (Application.loadedLevel);
	}
}
