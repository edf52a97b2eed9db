/*
 * A boss enemy that walks between x limits, waits 2 seconds at each limit and then turns, and can
 * be hurt only while waiting. Update applies velocity and checks the limits while moving, and the
 * delayed changeDirection flips it and sets it moving again. Each stomp while waiting bounces the
 * player, lowers enemyHealth from 3 and reports it to the HUD. At zero it destroys itself and
 * deactivates the gate object, and any other player contact costs the player one health.
 */
using UnityEngine;

public class L6RoboController : MonoBehaviour 
{
	private enum L6RoboState
	{
		ROBO_MOVE,
		ROBO_IDLE
	}
	
	public Direction direction;
	public float leftLimitX;
	public float rightLimitX;
	public float speed;
	public float jumpVelocity;
	public bool canJump;
	/// <summary>
	/// Replaced in Start by the scene object named Gate_Barrel_1.
	/// </summary>
	public GameObject gate;
	
	private HUDController hudController;
	private PlayerActionController playerActionController;
	private float enemyVelocityX;
	private bool isJumpInvoked;
	private bool isEnemyDead;
	private L6RoboState roboState;
	private int enemyHealth;
	
	void Start () 
	{
		isEnemyDead = false;
		isJumpInvoked = false;
		enemyHealth = 3;
		roboState = L6RoboState.ROBO_MOVE;
		initEnemyMovement();
		if (canJump)
		{
			isJumpInvoked = true;
			Invoke("addJumpVelocity", 1.0f);
		}
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();	
		// Requires a scene object named HUD that has a HUDController.
		hudController = GameObject.Find("HUD").GetComponent<HUDController>();
		gate = GameObject.Find("Gate_Barrel_1");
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
		roboState = L6RoboState.ROBO_MOVE;
	}
	
	private void addJumpVelocity()
	{
		Vector3 temp = rigidbody.velocity;
        temp.y = jumpVelocity;
        rigidbody.velocity = temp;
		isJumpInvoked = false;
	}
	
	void Update () 
	{
		if (isEnemyDead)
		{
			return;
		}
		if (roboState == L6RoboState.ROBO_MOVE)
		{
			Vector3 temp = rigidbody.velocity;
			temp.x = enemyVelocityX;
			rigidbody.velocity = temp;
			Vector3 tempPosition = transform.position;
			// A limit of 0 turns off that side. While idle, Update skips this block, so the enemy
			// stays put until changeDirection runs.
			if (leftLimitX != 0 && tempPosition.x < leftLimitX)
			{
				rigidbody.velocity = Vector3.zero;
				tempPosition.x = leftLimitX;
				transform.position = tempPosition;
				roboState = L6RoboState.ROBO_IDLE;
				Invoke("changeDirection", 2.0f);
			}
			else if (rightLimitX != 0 && tempPosition.x > rightLimitX)
			{
				// At the right limit it is placed 0.1 inside the limit; at the left limit it is
				// placed exactly on it.
				tempPosition.x = rightLimitX - 0.1f;
				transform.position = tempPosition;
				rigidbody.velocity = Vector3.zero;
				roboState = L6RoboState.ROBO_IDLE;
				Invoke("changeDirection", 2.0f);
			}
		}	
	}
	
	void FixedUpdate()
	{	
	}
	
	void OnCollisionEnter(Collision other)
	{
		GameObject gameObj = other.gameObject;
		int gameObjLayer = gameObj.layer;
		if (canJump && !isJumpInvoked)
		{
			if (rigidbody.velocity.y <= 3.0f)
			{
				if (gameObjLayer == GameConstants.LAYER_GROUND || gameObjLayer == GameConstants.LAYER_PLATFORM || gameObjLayer == GameConstants.LAYER_STATIC_COLLIDER)
				{	
					isJumpInvoked = true;
					Invoke("addJumpVelocity", 1.0f);
				}
			}
		}
		if (gameObj.layer == GameConstants.LAYER_STATIC_COLLIDER || gameObj.layer == GameConstants.LAYER_ENEMY)
		{
			rigidbody.velocity = Vector3.zero;
			// On walls or other enemies it stops and turns after 0.2 seconds; changeDirection also
			// sets the state back to moving.
			Invoke("changeDirection", 0.2f);
		}
		else if (gameObj.tag.Equals("Player"))
		{	
			// Player contact while moving always costs the player one health.
			if (roboState == L6RoboState.ROBO_IDLE)
			{
				if (gameObj.renderer.bounds.min.y > transform.position.y)
				{
					playerActionController.addJumpVelocity(6.0f);
					enemyHealth--;
					// Passes the remaining health, so the first stomp sends 2.
					hudController.reduceEnemyHealth(enemyHealth);
					if (enemyHealth <= 0)
					{
						dieEnemy();
					}
				}
				else
				{
					PlayerMainController.getPlayerMainController().reduceHealth(1);
				}
			}
			else
			{
				PlayerMainController.getPlayerMainController().reduceHealth(1);
			}
		}
	}
	
	public void dieEnemy()
	{
		isEnemyDead = true;
		// Unity destroys the object at the end of the frame, so the gate line below still runs.
		Destroy(gameObject);
		gate.SetActive(false);
	}
}
