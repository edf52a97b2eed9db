/*
 * Once the player comes within 30 units, calls spawnRobo after 0.1 seconds and then every 5
 * seconds. Each call creates a robo at this position unless five or more objects tagged L6L2Robo
 * already exist, and stopRoboSpawner ends the repeat.
 */
using UnityEngine;

public class L6RoboSpawner : MonoBehaviour 
{
	private enum L6RoboSpawnerState
	{
		SPAWN_DISTANCE,
		SPAWN_CREATE_ENEMY
	}
	
	public GameObject player;
	public Transform robo;
	
	private L6RoboSpawnerState state;
	
	void Start () 
	{
		state = L6RoboSpawnerState.SPAWN_DISTANCE;
	}
	
	void Update () 
	{
		switch (state) 
		{
			case L6RoboSpawnerState.SPAWN_DISTANCE:
				float distance = Vector3.Distance(transform.position, player.transform.position);
				if (distance <= 30.0f) 
				{
					state = L6RoboSpawnerState.SPAWN_CREATE_ENEMY;
					InvokeRepeating("spawnRobo", 0.1f, 5.0f);
				}
				break;
		}
	}
	
	private void spawnRobo()
	{
		GameObject[] roboArray = GameObject.FindGameObjectsWithTag("L6L2Robo");
		// The cap counts tagged objects across the whole scene, so spawned robos must carry the
		// L6L2Robo tag to be counted.
		if (roboArray.Length >= 5)
		{
			return;
		}
		Transform transf = Instantiate(robo) as Transform;
		transf.position = transform.position;
	}
	
	public void stopRoboSpawner()
	{
		CancelInvoke("spawnRobo");
	}
}
