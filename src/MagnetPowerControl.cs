using UnityEngine;

public class MagnetPowerControl : MonoBehaviour {
	private GameObject magnet;

	// Use this for initialization
	void Start () {
		// Requires a child named "Magnet" with a SphereCollider; its collider is the attraction
		// area, off until a pickup.
		magnet = transform.Find("Magnet").gameObject;
		magnet.GetComponent<SphereCollider>().enabled = false;
		Debug.Log (magnet);
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "MagnetPowerUp") {
			magnet.GetComponent<SphereCollider>().enabled = true;
			// A second pickup before the first expires replaces the earlier disable.
			CancelInvoke("DisableMagnet");
			Invoke("DisableMagnet", other.GetComponent<PowerUpTimer>().timer);
			Destroy(other.gameObject);
			Debug.Log("Collision with magnet");
		}
	}

	void DisableMagnet(){
		magnet.GetComponent<SphereCollider>().enabled = false;
	}
}
