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
		// Allows at most one hit on the player per second; other collisions leave the wait alone.
		if(delay < 1f) {
			return;
		}
		if(other.tag.Equals("Player")) {
			delay = 0f;
			PlayerMainController.getPlayerMainController().reduceHealth(1);
		}
	}
}
