/*
 * Drives a rooster enemy with iTween: it patrols between two end points, chases the player in
 * ROOSTER_FOLLOW_PLAYER, and dies when stomped. Each patrol leg calls changeDirection when it
 * completes, which starts the opposite leg, so the patrol repeats on its own. MOVE_TO_PATH tweens
 * back to the nearer end and then re-enters FOLLOW_PATH through changeStateToFollowPath. The
 * isEnemyDead flag, set by dieEnemy, stops chasing, collisions and the return tween.
 */
using UnityEngine;

public class RoosterController : MonoBehaviour {

	public GameObject roosterParent;
	public float speed;
	public float jumpVelocity;
	public Transform leftEnd, rightEnd;
	public Direction direction;
	
	private GameObject playerAction;
	private RoosterStates roosterState;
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
		// Each patrol leg takes this many seconds, so a full leg from one end to the other moves
		// at one unit per second.
		distance = Vector3.Distance(leftEnd.position, rightEnd.position);
		isEnemyDead = false;
		isJumpInvoked = false;
		initRoosterStates(RoosterStates.ROOSTER_FOLLOW_PATH);
	}
	
	/// <summary>
	/// Stores the state and runs its entry action. FOLLOW_PATH starts a patrol leg, and
	/// ROOSTER_NONE has no case, so for it only the state changes.
	/// </summary>
	public void initRoosterStates(RoosterStates state) {
		roosterState = state;
		switch(roosterState) {
		case RoosterStates.ROOSTER_FOLLOW_PATH:
			initEnemyMovement();
			break;
		case RoosterStates.ROOSTER_FOLLOW_PLAYER:
			iTween.Stop(gameObject);
			break;
		case RoosterStates.ROOSTER_MOVE_TO_PATH:
			// A dead rooster starts no return tween.
			if(isEnemyDead) {
				break;
			}
			float distToLeftEnd = Vector3.Distance(transform.position, leftEnd.position);
			float distToRightEnd = Vector3.Distance(transform.position, rightEnd.position);
			// Goes to the nearer end and sets direction toward the other end, so the patrol that
			// follows leaves from there. For example, at 3 units from the left end and 7 from the
			// right, it spends 3 seconds reaching the left end and then patrols right. At equal
			// distances it picks the right end.
			if(distToLeftEnd < distToRightEnd) {
				direction = Direction.DIRECTION_RIGHT;
				iTween.MoveTo(gameObject,
				              iTween.Hash("name", "roosterfollowpath",
				            		  	  "position", leftEnd,
				            		  	  "time", distToLeftEnd * 1f,
				            		  	  "looktarget", leftEnd,
				            		  	  "looktime", 1f,
				            		      "easetype", iTween.EaseType.linear,
				              			  "oncomplete", "changeStateToFollowPath"));
			} else {
				direction = Direction.DIRECTION_LEFT;
				iTween.MoveTo(gameObject,
				              iTween.Hash("name", "roosterfollowpath",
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
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Starts a linear leg toward the end named by direction, under the shared tween name
	/// roosterfollowpath, with changeDirection as its callback.
	/// </summary>
	private void initEnemyMovement() {
		switch(direction) {
		case Direction.DIRECTION_LEFT:
			iTween.MoveTo(gameObject,
			              iTween.Hash("name", "roosterfollowpath",
			            		  	  "position", leftEnd,
			            		  	  "time", distance * 1f,
			            		      "easetype", iTween.EaseType.linear,
			              			  "oncomplete", "changeDirection"));
			break;
		case Direction.DIRECTION_RIGHT:
			iTween.MoveTo(gameObject,
			              iTween.Hash("name", "roosterfollowpath",
			            		  	  "position", rightEnd,
			            		  	  "time", distance * 1f,
			            		      "easetype", iTween.EaseType.linear,
			              			  "oncomplete", "changeDirection"));
			break;
		}
	}
	
	void FixedUpdate() {
		if(isEnemyDead) {
			return;
		}
		switch(roosterState) {
		case RoosterStates.ROOSTER_FOLLOW_PATH:
			//no specific useful operation
			break;
		case RoosterStates.ROOSTER_FOLLOW_PLAYER:
			// Runs on every physics step while chasing, so the run clip is requested again and
			// again, and MoveUpdate re-aims at the player's current position with a 4-second ease.
			animation.Play("run");
			iTween.MoveUpdate(gameObject,
			                  iTween.Hash("position", playerAction.transform.position,
			            		  		  "looktarget", playerAction.transform,
			            		  		  "looktime", 1f,
			                		      "time", 4f));
			break;
		}
	}
	
	/// <summary>
	/// Runs as each leg's oncomplete and after a side hit: the rooster turns round and patrols on.
	/// </summary>
	private void changeDirection() {
		direction = direction == Direction.DIRECTION_LEFT ? Direction.DIRECTION_RIGHT : Direction.DIRECTION_LEFT;
		initEnemyMovement();
	}

	private void changeStateToFollowPath() {
		initRoosterStates(RoosterStates.ROOSTER_FOLLOW_PATH);
	}
	
	
	void OnCollisionEnter(Collision other) {
		GameObject other_gameobject = other.gameObject;
		// Contacts after death are ignored. A stomp, where the player's pivot is above the
		// collider's top, bounces the player by 6 and kills the rooster. Any other contact costs
		// one health and, while patrolling, turns the rooster after 0.01 seconds.
		if(other_gameobject.tag.Equals("Player") && !isEnemyDead) {
			if(other_gameobject.transform.position.y > gameObject.collider.bounds.max.y) {
				playerActionController.addJumpVelocity(6f);
				dieEnemy();
			} else {
				playerMainController.reduceHealth(1);
				
				if(roosterState == RoosterStates.ROOSTER_FOLLOW_PATH) {
					Invoke("changeDirection", 0.01f);
				}
			}
		}
	}
	
	/// <summary>
	/// The rooster stays in the scene: it plays its death clip, sets the dead flag, and stops every
	/// tween on it, so it halts where it stands.
	/// </summary>
	public void dieEnemy() {
		animation.Play("attack/death");
		isEnemyDead = true;
		
		initRoosterStates(RoosterStates.ROOSTER_NONE);
		iTween.Stop(gameObject);
	}
}
