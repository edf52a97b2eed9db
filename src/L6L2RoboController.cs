/*
 * Controls an enemy that falls, rides along the L2_Gear object while touching it and walks once it
 * lands on ground. Collisions drive the state: gear contact moves it from falling to sliding,
 * ground contact moves it to attacking, and leaving the gear returns it to falling. Update sets
 * the velocity for the current state. While attacking, a stomp destroys it and bounces the player,
 * and any other player contact costs the player one health.
 */
using UnityEngine;

public class L6L2RoboController : MonoBehaviour 
{
	private enum L2RoboState
	{
		STATE_FALL,
		STATE_SLIDE,
		STATE_ATTACK
	}
	private L2RoboState state;
	private PlayerActionController playerActionController;
	public Direction direction;
	public float speed;
	/// <summary>
	/// Set only when it first lands on ground, from the direction field.
	/// </summary>
	private float enemyVelocityX;
	
	void Start () 
	{	
		state = L2RoboState.STATE_FALL;
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
	}
	
	private void initEnemyMovement()
	{
		switch (direction) 
		{	
			case Direction.DIRECTION_LEFT:
				enemyVelocityX = Vector3.left.x * speed;
				break;
			case Direction.DIRECTION_RIGHT:
				enemyVelocityX = Vector3.right.x * speed;
				break;
		}
	}
	
	private void changeDirection()
	{
		switch (direction) 
		{
			case Direction.DIRECTION_LEFT:
				direction =  Direction.DIRECTION_RIGHT;
				break;
			case Direction.DIRECTION_RIGHT:
				direction = Direction.DIRECTION_LEFT;
				break;
		}
		initEnemyMovement();
	}
	
	void OnCollisionEnter(Collision other)
	{
		switch (state) 
		{
			case L2RoboState.STATE_FALL:
				if (other.gameObject.name.Equals("L2_Gear"))
				{
					state = L2RoboState.STATE_SLIDE;
				}
				else if(other.gameObject.layer == GameConstants.LAYER_GROUND)
				{
					state = L2RoboState.STATE_ATTACK;
					initEnemyMovement();
				}
				break;
			case L2RoboState.STATE_ATTACK:
				// Turns on barrels, belts or any object with this object's own name.
				if (other.gameObject.name.Equals("Barrel") || other.gameObject.name.Equals("Belt") || other.gameObject.name.Equals(name))
				{
					changeDirection();
				}
				else if (other.gameObject.layer == GameConstants.LAYER_PLAYER)
				{
					// A stomp means the bottom of the player's renderer is above this object's
					// pivot.
					if (other.gameObject.renderer.bounds.min.y > transform.position.y)
					{
						playerActionController.addJumpVelocity(6.0f);
						Destroy(gameObject);
					}
					else
					{
						PlayerMainController.getPlayerMainController().reduceHealth(1);
					}
				}
				break;
		}
	}
	
	void OnCollisionExit(Collision other)
	{
		switch (state) {	
			case L2RoboState.STATE_SLIDE:
				if (other.gameObject.name.Equals("L2_Gear"))
				{
                    // Clears the slide speed so it does not carry into the next fall.
                    rigidbody.velocity = Vector3.zero;
					state = L2RoboState.STATE_FALL;
				}
				break;
		}
	}
	
	void Update () 
	{
		switch (state) 
		{
			case L2RoboState.STATE_SLIDE:
				// Replaces the whole velocity every frame, vertical part included, at 2 units per
				// second to the right.
				rigidbody.velocity = Vector3.right * 2.0f;
				break;
			case L2RoboState.STATE_ATTACK:
				Vector3 temp = rigidbody.velocity;
				temp.x = enemyVelocityX;
				rigidbody.velocity = temp;
			break;
		}
	}
}
