/*
 * A switch that, on its first contact with the player, shows the green sprite, stops the spawner's
 * pending invokes and activates the barrel. isSpawnerStopped makes it act only once.
 */
using UnityEngine;

public class L6L2StopRoboSpawner : MonoBehaviour 
{
	public L6RoboSpawner roboSpawner;
	public GameObject barrel;
	public Sprite greenSprite;
	
	private bool isSpawnerStopped;
	
	void Start () 
	{
		isSpawnerStopped = false;
	}
	
	void OnCollisionEnter(Collision other)
	{
		if (isSpawnerStopped)
		{
			return;
		}
		if (other.gameObject.layer == GameConstants.LAYER_PLAYER) 
		{
			GetComponent<SpriteRenderer>().sprite = greenSprite;
			// CancelInvoke with no name cancels every invoke on that spawner, the repeating
			// spawnRobo included.
			roboSpawner.CancelInvoke();
			barrel.SetActive(true);
			isSpawnerStopped = true;
		}
	}
	
	void Update () 
	{
		
	}
}
