using UnityEngine;

public class CactusController : MonoBehaviour {

	public Transform cactusObject;
	public float minDistance = 5f;
	
	private Transform playerObject;
	private bool isActivated;
	// Use this for initialization
	void Start () {
		isActivated = false;
		playerObject = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Uses full 3D distance, so height difference counts toward minDistance.
		if(!isActivated && Vector3.Distance(playerObject.position, transform.position) <= minDistance) {
			cactusObject.gameObject.SetActive(true);
		}
	}
}
