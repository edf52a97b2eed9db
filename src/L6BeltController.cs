/*
 * While a player-layer body touches this belt, it raises the assigned player's x velocity by 0.2
 * per frame, capped at 6.
 */
using UnityEngine;

public class L6BeltController : MonoBehaviour {

	public Rigidbody player;

	private bool isPlayerCollided;
	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision other)
	{
		if (other.gameObject.layer == GameConstants.LAYER_PLAYER) 
		{	
			isPlayerCollided = true;
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.gameObject.layer == GameConstants.LAYER_PLAYER) 
		{	
			isPlayerCollided = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (isPlayerCollided) 
		{
			Vector3 velocity = player.rigidbody.velocity;
			// The increase is per frame rather than per second. For example, starting from 0, the
			// cap is reached after 30 frames.
			velocity.x += 0.2f;
			if (velocity.x >= 6f)
			{
				velocity.x = 6f;
			}

			player.rigidbody.velocity = velocity;
		}
	}

	void LateUpdate()
	{
	}
}
