using UnityEngine;

public class ParticleCollider : MonoBehaviour {
	
	private float delay;
	
	// Use this for initialization
	void OnStart () {
		delay = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		delay += Time.deltaTime;
	}
	
	void OnParticleCollision(GameObject other) {	
		// Allows at most one hit per second. Any particle collision resets the wait once it has
		// elapsed, even when it is not the player.
		if(delay < 1f) {
			return;
		}
		delay = 0f;
		if(other.tag.Equals("Player")) {
			GameObject other_gameObject = other.gameObject;
			PlayerMainController.getPlayerMainController().reduceHealth(1);
		}
	}
}
