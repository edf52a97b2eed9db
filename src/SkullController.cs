/*
 * Makes a skull push the player upward. Touching it plays the Push animation, lets the player
 * through the top collider, and adds an upward jump velocity shortly after. When Push has nearly
 * finished, the top collider turns solid again.
 */
using UnityEngine;

public class SkullController : MonoBehaviour {
	
	//objects
	public Collider topCollider;
	
	private GameObject playerObject;
	
	//animator
	private Animator animator;
	private AnimatorStateInfo stateInfo;
	private int idleStateHash;
	private int pushStateHash;
	
	// Use this for initialization
	void Start () {
		animator = GetComponent<Animator>();
		idleStateHash = Animator.StringToHash("Base Layer.Idle");
		pushStateHash = Animator.StringToHash("Base Layer.Push");
	}
	
	// Update is called once per frame
	void Update () {
		stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// Compares against the full state-path hashes built in Start; past 95 percent of Push,
		// isPush is cleared and the top collider is made solid again.
		if(stateInfo.nameHash == pushStateHash &&
		   stateInfo.normalizedTime > 0.95f) {
			animator.SetBool("isPush", false);
			topCollider.isTrigger = false;
		}
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag.Equals("Player")) {
			onCollided();
		}
	}
	
	private void onCollided() {
		topCollider.isTrigger = true;
		animator.SetBool("isPush", true);
		playerObject = GameObject.FindGameObjectWithTag("Player");
		// The 10-unit jump is applied 0.05 seconds later, after the top collider has become a
		// trigger.
		Invoke("addForceForPlayer", 0.05f);
	}
	
	private void addForceForPlayer() {
		playerObject.GetComponent<PlayerActionController>().addJumpVelocity(10f);
	}
}
