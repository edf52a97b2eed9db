/*
 * Moves an enemy horizontally at a fixed speed and handles contact with the player. If the
 * player's lowest bound is above the enemy's origin, the player gets a bounce and the enemy
 * returns to its start position with its speed restored. Any other player contact costs one
 * health. Leaving the object named Belt stops horizontal motion until the next respawn.
 */
using UnityEngine;

public class L3EnemyController : MonoBehaviour {

	public Direction direction;
	public float speed;

	private PlayerActionController playerActionController;
	private float enemyVelocityX;
	private Vector3 startPosition;

	// Use this for initialization
	void Start ()
	{
		startPosition = transform.position;
		if (direction == Direction.DIRECTION_LEFT) 
		{
			enemyVelocityX = Vector3.left.x * speed;
		}
		else 
		{
			enemyVelocityX = Vector3.right.x * speed;
		}

		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Only x is overwritten, so gravity still acts on the y velocity.
		Vector3 tmpVelocity = rigidbody.velocity;
		tmpVelocity.x = enemyVelocityX;
		rigidbody.velocity = tmpVelocity;
	}

	void OnCollisionEnter(Collision other)
	{
		if(other.gameObject.layer == GameConstants.LAYER_PLAYER)
		{
			if(other.gameObject.renderer.bounds.min.y > transform.position.y)
			{
				playerActionController.addJumpVelocity(6f);
				transform.position = startPosition;
				if (direction == Direction.DIRECTION_LEFT) 
				{
					enemyVelocityX = Vector3.left.x * speed;
				}
				else 
				{
					enemyVelocityX = Vector3.right.x * speed;
				}
			} 
			else 
			{
				PlayerMainController.getPlayerMainController().reduceHealth(1);
			}
		}
	}

	void OnCollisionExit(Collision other)
	{	
		if (other.gameObject.name.Equals("Belt"))
		{
			enemyVelocityX = 0;
		}
	}
}
