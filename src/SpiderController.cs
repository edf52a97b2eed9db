/*
 * Patrols a spider left and right between optional x limits, optionally hopping, and resolves
 * fights with the player. Start sets the horizontal speed from direction. FixedUpdate applies that
 * speed while Update clamps the spider at a limit and reverses it. Hitting a static collider or
 * another enemy also reverses it after 0.2 seconds. The first stomp lowers spider_health and
 * bounces the player, and the next player contact kills the spider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpiderController : MonoBehaviour {

	public Direction direction;

	public float leftLimitX;
	public float rightLimitX;
	public float speed;
	public float jumpVelocity;
	public bool canJump;

	private PlayerActionController playerActionController;
	private PlayerExpressionController playerexpcontroller;
	private float enemyVelocityX;
	private bool isJumpInvoked;
	private bool isEnemyDead;
	private Animator animator;
	/// <summary>
	/// Starts at 2. After one stomp it is 1, and from then on any player contact bounces the player
	/// and kills the spider.
	/// </summary>
	private int spider_health = 2;

	// Use this for initialization
	void Start () {
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
		playerexpcontroller = GameObject.Find("PlayerExpressions").GetComponent<PlayerExpressionController>();
		isEnemyDead = false;
		isJumpInvoked = false;
		initEnemyMovement();
		if (canJump) 
		{
			isJumpInvoked = true;
			Invoke("addJumpVelocity", 1.0f);
		}
		animator = GetComponent<Animator>();
	}

	/// <summary>
	/// A direction other than left or right leaves enemyVelocityX unchanged.
	/// </summary>
	void initEnemyMovement()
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
	
	void changeDirection()
	{
		switch (direction) 
		{
		case Direction.DIRECTION_LEFT:
			direction = Direction.DIRECTION_RIGHT;
			break;
		case Direction.DIRECTION_RIGHT:
			direction = Direction.DIRECTION_LEFT;
			break;	
		}
		
		initEnemyMovement();
	}

	void addJumpVelocity () 
	{
		Vector3 tmpVelocity = rigidbody.velocity;
		tmpVelocity.y = jumpVelocity;
		rigidbody.velocity = tmpVelocity;
		isJumpInvoked = false;
	}

	void Update () 
	{	
		if (isEnemyDead) return;

		Vector3 tempPosition = transform.position;
		// A limit of 0 means no limit on that side, so a limit placed exactly at x = 0 has no
		// effect.
		if (leftLimitX != 0 && tempPosition.x < leftLimitX) 
		{
			rigidbody.velocity = Vector3.zero;
			tempPosition.x = leftLimitX;
			transform.position = tempPosition;
			changeDirection ();
		} 
		else if (rightLimitX != 0 && tempPosition.x > rightLimitX) 
		{
			rigidbody.velocity = Vector3.zero;
			tempPosition.x = rightLimitX;
			transform.position = tempPosition;
			changeDirection ();
		}
	}

	void FixedUpdate()
	{
		if (isEnemyDead) return;

		Vector3 tmpVelocity = rigidbody.velocity;
		tmpVelocity.x = enemyVelocityX;
		rigidbody.velocity = tmpVelocity;
	}

	void OnCollisionEnter(Collision other)
	{
		GameObject obj = other.gameObject;
		int otherLayer = obj.layer;
		// isJumpInvoked keeps at most one hop pending. Landing on ground, a platform or a static
		// collider while not rising faster than 3 schedules the next hop one second later.
		if (canJump && !isJumpInvoked)
		{
			if (rigidbody.velocity.y <= 3f)
			{
				if (otherLayer == GameConstants.LAYER_GROUND || otherLayer == GameConstants.LAYER_PLATFORM 
					|| otherLayer == GameConstants.LAYER_STATIC_COLLIDER)
				{
					isJumpInvoked = true;
					Invoke("addJumpVelocity", 1.0f);
				}
			}
		}

		if (obj.layer == GameConstants.LAYER_STATIC_COLLIDER || obj.layer == GameConstants.LAYER_ENEMY)
		{
			rigidbody.velocity = Vector3.zero;
			Invoke("changeDirection", 0.2f);
		}
		else if (obj.tag.Equals("Player") && spider_health == 2)
		{
			// A stomp needs the player's lowest bound to be above the spider's origin. Otherwise
			// the player loses one health.
			if (obj.renderer.bounds.min.y > transform.position.y)
			{
				Debug.Log("spider_health "+spider_health);
				spider_health--;
				Debug.Log("after spider health "+spider_health);
				playerActionController.addJumpVelocity(6f);
				playerexpcontroller.initPlayerExpressionState(PlayerExpressionStates.PLAYER_ANGRY);
			}
			else
			{
				PlayerMainController.getPlayerMainController().reduceHealth(1);
			}
		}
		else if (obj.tag.Equals("Player") && spider_health < 2)
		{
			playerActionController.addJumpVelocity(6f);
			StartCoroutine(dieEnemy());
		}
	}

	/// <summary>
	/// Setting isEnemyDead first stops Update and FixedUpdate from driving the body while the death
	/// animation plays for one second before the object is destroyed.
	/// </summary>
	public IEnumerator dieEnemy()
	{
		isEnemyDead = true;
		animator.SetBool("isDead", true);
		yield return new WaitForSeconds(1.0f);
		Destroy(gameObject);
	}
}
