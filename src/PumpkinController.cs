/*
 * Acts as a bounce pad. A player landing on top squashes the pumpkin, turns its collider into a
 * trigger, and launches the player upward.
 */
using UnityEngine;

public class PumpkinController : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag.Equals("Player")) {
			// Ignores contacts where the player's pivot is below the top of the collider.
			if(other.transform.position.y < gameObject.collider.bounds.max.y) {
				return;
			}
			iTween.ScaleBy(gameObject, iTween.Hash("time", 0.2f, "amount", new Vector3(1f, 0.75f, 1f)));
			collider.isTrigger = true;	
			other.gameObject.GetComponent<PlayerActionController>().addJumpVelocity(6.5f);
		}
	}
}
