/*
 * Drives a bat enemy with iTween: it patrols between two end points, chases the player when told
 * to, and dies when stomped. initBatStates is where every state change starts. FOLLOW_PATH starts
 * a patrol leg whose oncomplete callback calls changeDirection, which flips direction and starts
 * the next leg, so the patrol loops on its own. MOVE_TO_PATH tweens to the nearer end and then
 * re-enters FOLLOW_PATH, while FOLLOW_PLAYER stops the tweens and lets FixedUpdate steer.
 * Collisions decide between a stomp and damage to the player.
 */
using UnityEngine;

public class BatController : MonoBehaviour {

	public GameObject batParent;
	public Transform destroyParticles;
	public Transform leftEnd, rightEnd;
	public Direction direction;
	public float speed;
	public float jumpVelocity;
	
	/// <summary>
	/// Only the debug log reads this, when chasing starts.
	/// </summary>
	private BatStates prevBatState;
	private BatStates batState;
	
	private GameObject playerAction;
	private PlayerMainController playerMainController;
	private PlayerActionController playerActionController;
	private float distance;
	private float enemyVelocityX;
	private bool isJumpInvoked;
	private bool isEnemyDead;

	// Use this for initialization
	void Start () {
		playerAction = GameObject.Find("PlayerAction");
		playerMainController = GameObject.Find("GameController").GetComponent<PlayerMainController>();
		playerActionController = GameObject.Find("PlayerAction").GetComponent<PlayerActionController>();
		// Each patrol tween takes this many seconds, so a full leg from one end to the other moves
		// at one unit per second.
		distance = Vector3.Distance(leftEnd.position, rightEnd.position);
		isEnemyDead = false;
		isJumpInvoked = false;
		initBatStates(BatStates.BAT_FOLLOW_PATH);
	}
	
	/// <summary>
	/// Stores the new state and runs its entry action. BAT_NONE matches no case, so for it only the
	/// stored state changes.
	/// </summary>
	public void initBatStates(BatStates state) {
		prevBatState = batState;
		batState = state;
		switch(batState) {
		case BatStates.BAT_FOLLOW_PATH:
			initEnemyMovement();
			break;
		case BatStates.BAT_FOLLOW_PLAYER:
			Debug.Log("prevBatstate: " + prevBatState);
			// Stops this bat's tweens so a patrol leg does not fight the per-step MoveUpdate.
			iTween.Stop(gameObject);
			break;
		case BatStates.BAT_MOVE_TO_PATH:
			float distToLeftEnd = Vector3.Distance(transform.position, leftEnd.position);
			float distToRightEnd = Vector3.Distance(transform.position, rightEnd.position);
			// Heads for the nearer end and sets direction to point back the other way, so the
			// patrol that follows leaves from that end. For example, at 2 units from the left end
			// and 8 from the right, it tweens for 2 seconds to the left end and then patrols
			// right. At equal distances it picks the right end.
			if(distToLeftEnd < distToRightEnd) {
				direction = Direction.DIRECTION_RIGHT;
				iTween.MoveTo(gameObject,
				              iTween.Hash("name", "batfollowpath",
				            		  	  "position", leftEnd,
				            		  	  "time", distToLeftEnd * 1f,
				            		  	  "looktarget", leftEnd,
				            		  	  "looktime", 1f,
				            		      "easetype", iTween.EaseType.linear,
				              			  "oncomplete", "changeStateToFollowPath"));
			} else {
				direction = Direction.DIRECTION_LEFT;
				iTween.MoveTo(gameObject,
				              iTween.Hash("name", "batfollowpath",
				            		  	  "position", rightEnd,
				            		  	  "time", distToRightEnd * 1f,
				            		  	  "looktarget", rightEnd,
				            		  	  "looktime", 1f,
				            		      "easetype", iTween.EaseType.linear,
				              			  "oncomplete", "changeStateToFollowPath"));
			}
			break;
		}
	}
	
	/// <summary>
	/// Called by name as each patrol leg's oncomplete, and after a side hit.
	/// </summary>
	private void changeDirection() {
		switch(direction) {
		case Direction.DIRECTION_LEFT:
			direction = Direction.DIRECTION_RIGHT;
			break;
		case Direction.DIRECTION_RIGHT:
			direction = Direction.DIRECTION_LEFT;
			break;
		}
		initEnemyMovement();
	}
	
	private void changeStateToFollowPath() {
		initBatStates(BatStates.BAT_FOLLOW_PATH);
	}
	
	/// <summary>
	/// Starts a linear leg toward the end named by direction, with changeDirection as its callback,
	/// and turns the bat to face that way over one second.
	/// </summary>
	private void initEnemyMovement() {
		switch(direction) {
		case Direction.DIRECTION_LEFT:
			iTween.MoveTo(gameObject,
			              iTween.Hash("name", "batfollowpath",
			            		  	  "position", leftEnd,
			            		  	  "time", distance * 1f,
			            		      "easetype", iTween.EaseType.linear,
			              			  "oncomplete", "changeDirection"));
			break;
		case Direction.DIRECTION_RIGHT:
			iTween.MoveTo(gameObject,
			              iTween.Hash("name", "batfollowpath",
			            		  	  "position", rightEnd,
			            		  	  "time", distance * 1f,
			            		      "easetype", iTween.EaseType.linear,
			              			  "oncomplete", "changeDirection"));
			break;
		}
		lookDirection(direction);
	}
	
	private void lookDirection(Direction dir) {
		switch(dir) {
		case Direction.DIRECTION_LEFT:
			iTween.RotateTo(gameObject, new Vector3(0, 265, 0), 1f); // target direction left
			break;
		case Direction.DIRECTION_RIGHT:
			iTween.RotateTo(gameObject, new Vector3(0, 175, 0), 1f); // target direction right
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Chasing happens here, once per physics step. MoveUpdate re-aims at the player's current
	/// position on every call, and the dead flag stops it once dieEnemy has run.
	/// </summary>
	void FixedUpdate() {
		if(isEnemyDead) {
			return;
		}
		switch(batState) {
		case BatStates.BAT_FOLLOW_PLAYER:
			iTween.MoveUpdate(gameObject,
			                  iTween.Hash("position", playerAction.transform.position,
			            		  		  "looktarget", playerAction.transform,
			            		  		  "looktime", 1f,
			                		      "time", 4f));
			break;
		}
	}
	void OnCollisionEnter(Collision other) {
		GameObject other_gameobject = other.gameObject;
		if(other_gameobject.tag.Equals("Player")) {
			// A stomp counts only when the player's pivot is above the top of this collider's
			// bounds; any lower contact is a side hit.
			if(other_gameobject.transform.position.y > gameObject.collider.bounds.max.y) {
				playerActionController.addJumpVelocity(6f);
				dieEnemy();
			} else {
				playerMainController.reduceHealth(1);
				
				if(batState == BatStates.BAT_FOLLOW_PATH) {
					// Only a patrolling bat turns away, and the turn waits 0.01 seconds through
					// Invoke instead of running inside the collision callback.
					Invoke("changeDirection", 0.01f);
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the dead flag first so FixedUpdate stops chasing, leaves particles at the bat's
	/// position, and then destroys batParent.
	/// </summary>
	public void dieEnemy() {
		Debug.Log("kill the enemy");
		isEnemyDead = true;

		Instantiate(destroyParticles, transform.position, Quaternion.Euler(Vector3.zero));
		initBatStates(BatStates.BAT_NONE);
		Destroy(batParent);
	}
}
