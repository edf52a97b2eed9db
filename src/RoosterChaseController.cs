/*
 * A trigger zone that sets the rooster to follow the player while the player is inside and back to
 * its path when the player leaves. With no roosterController assigned it does nothing.
 */
using UnityEngine;

public class RoosterChaseController : MonoBehaviour 
{	
	
	public RoosterController roosterController;
	
	void Start () 
	{
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag.Equals("Player") && roosterController != null)
		{
			roosterController.initRoosterStates(RoosterStates.ROOSTER_FOLLOW_PLAYER);
			
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.tag.Equals("Player") && roosterController != null)
		{
			roosterController.initRoosterStates(RoosterStates.ROOSTER_MOVE_TO_PATH);
		}
	}
}
