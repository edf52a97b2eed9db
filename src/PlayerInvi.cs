using UnityEngine;

/// <summary>
/// Hides the player's renderer when it touches this object.
/// </summary>
public class PlayerInvi : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.renderer.enabled = false;
		}
	}
	
	void OnCollisionEnter(Collision col) {
		if (col.gameObject.tag == "Player") {
			col.gameObject.renderer.enabled = false;
		}
	}
}
