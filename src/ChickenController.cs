/*
 * Moves an enemy sideways at a fixed x speed, turns at optional x limits or on hitting walls or
 * other enemies, and can jump after landing. FixedUpdate sets the x velocity, Update keeps the
 * enemy within its limits, and OnCollisionEnter handles jump timing, turning and contact with the
 * player. The first stomp from above lowers chicken_health from 3 and bounces the player. Any
 * later player contact bounces the player again and starts the death coroutine.
 */
using UnityEngine;
using System.Collections;

public class ChickenController : MonoBehaviour 
{
	public Direction direction;
	public float leftLimitX;
	public float rightLimitX;
	public float speed;
	public float jumpVelocity;
	public bool canJump;
	private PlayerActionController playerActionController;
	private float enemyVelocityX;
	private bool isJumpInvoked;
	private bool isEnemyDead;
	/// <summary>
	/// Only two cases are checked: exactly 3, when it can still be stomped, and below 3, when it
	/// dies on player contact.
	/// </summary>
	private int chicken_health = 3;
	
	void Start () 
	{	
		// Requires an object tagged Player that has a PlayerActionController.
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
		isEnemyDead = false;
		isJumpInvoked = false;
		initEnemyMovement();
		if (canJump)
		{
			Debug.Log("canJUmp");
			// isJumpInvoked stops a second jump being scheduled while one is pending;
			// addJumpVelocity clears it.
			isJumpInvoked = true;
			Invoke("addJumpVelocity", 1.0f);
		}
	}
	
	private void initEnemyMovement()
	{
		switch (direction) 
		{	
			case Direction.DIRECTION_LEFT:
				// Vector3.left.x is -1, so a speed of 2 gives -2.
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
				// Turns over one second to face the new way: 90 degrees of yaw when heading right,
				// 270 when heading left.
				iTween.RotateTo(this.gameObject, new Vector3(0, 90, 0), 1.0f);
				direction =  Direction.DIRECTION_RIGHT;
				break;
			case Direction.DIRECTION_RIGHT:
				iTween.RotateTo(this.gameObject, new Vector3(0, 270, 0), 1.0f);
				direction = Direction.DIRECTION_LEFT;
				break;
		}
		initEnemyMovement();
	}
	
	private void addJumpVelocity()
	{
		// Only the vertical velocity is replaced; x stays as FixedUpdate set it.
		Vector3 temp = rigidbody.velocity;
        temp.y = jumpVelocity;
        rigidbody.velocity = temp;
		isJumpInvoked = false;
	}
	
	void FixedUpdate()
	{
		if (isEnemyDead)
		{
			return;
		}
		Vector3 temp = rigidbody.velocity;
		temp.x = enemyVelocityX;
		rigidbody.velocity = temp;
	}
	
	void Update () 
	{
		if (isEnemyDead)
		{
			return;
		}
		Vector3 temp = transform.position;
		// A limit of 0 turns off that side. The enemy is snapped back onto the limit with zero
		// velocity so it does not keep crossing it.
		if (leftLimitX != 0 && temp.x < leftLimitX)
		{
			rigidbody.velocity = Vector3.zero;
			temp.x = leftLimitX;
			transform.position = temp;
			changeDirection();
		}
		else if (rightLimitX != 0 && temp.x > rightLimitX)
		{
			rigidbody.velocity = Vector3.zero;
			temp.x = rightLimitX;
			transform.position = temp;
			changeDirection();
		}
	}
	
	void OnCollisionEnter(Collision other)
	{
		GameObject gameObj = other.gameObject;
		int gameObjLayer = gameObj.layer;
		if (canJump && !isJumpInvoked)
		{
			// A new jump is scheduled only on a landing-like contact, with upward speed of 3 or
			// less, against ground, a platform or a static collider.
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
			// Stops at once and turns 0.2 seconds later.
			Invoke("changeDirection", 0.2f);
		}
		else if (gameObj.tag.Equals("Player") && chicken_health == 3)
		{	
			// Counts as a stomp when the bottom of the player's renderer is above this object's
			// pivot.
			if (gameObj.renderer.bounds.min.y > transform.position.y)
			{
				Debug.Log("chicken_health " +chicken_health);
				chicken_health--;
				Debug.Log("after chicken health " +chicken_health);
				playerActionController.addJumpVelocity(6.0f);
			}
			else
			{
				PlayerMainController.getPlayerMainController().reduceHealth(1);
			}
		}else if(gameObj.tag.Equals("Player") && chicken_health < 3 && !isEnemyDead)
		{
			playerActionController.addJumpVelocity(6.0f);
			
			StartCoroutine(dieEnemy());
		}
	}
	
	public IEnumerator dieEnemy()
	{	
		// Stops Update and FixedUpdate from moving it. After one second the collider becomes a
		// trigger, so it no longer blocks anything.
		isEnemyDead = true;
		animation.Play("attack/death");
		yield return new WaitForSeconds(1.0f);
		gameObject.collider.isTrigger = true;
	}
}
