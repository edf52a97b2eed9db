/*
 * Starts both gates when the player comes within 5 units, then spawns one enemy at this position
 * once the left gate stops animating. SPAWN_ENEMY has no case, so after the spawn Update does
 * nothing and the enemy appears only once.
 */
using UnityEngine;

public class L6EnemySpawner : MonoBehaviour 
{
	private enum L6SpawnerState
	{
		SPAWN_DISTANCE,
		SPAWN_GATE_ANIMATING,
		SPAWN_ENEMY
	}
	public GameObject player;
	public Transform enemy;
	public L6OpenGate leftGate;
	public L6OpenGate rightGate;
	
	private L6SpawnerState state;
	
	void Start () 
	{
		state = L6SpawnerState.SPAWN_DISTANCE;
	}
	void Update () 
	{
		switch (state) 
		{
			case L6SpawnerState.SPAWN_DISTANCE:
				float distance = Vector3.Distance(transform.position, player.transform.position);
				if (distance <= 5.0f) 
				{
					leftGate.startGateAnimating();
					rightGate.startGateAnimating();
					state = L6SpawnerState.SPAWN_GATE_ANIMATING;
				}
				break;
			case L6SpawnerState.SPAWN_GATE_ANIMATING:
				// Only the left gate's flag is checked.
				if (!leftGate.getIsAnimating()) 
				{
					state = L6SpawnerState.SPAWN_ENEMY;
					Transform transf = Instantiate(enemy) as Transform;
					transf.position = transform.position;
				}
				break;
		}
	}
}
