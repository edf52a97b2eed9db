/*
 * Moves a saw back and forth along x between two fixed limits, easing in and out on each leg while
 * it spins, and takes one health from the player on contact.
 */
using UnityEngine;

public class HackSawController : MonoBehaviour {
	public float leftLimitX, rightLimitX, moveDelayRate, rotationSpeed;
	public bool isLeftDirection;
	
	private Vector3 leftLimit, rightLimit;
	private Vector3 startPoint, endPoint;
	private Vector3 rotationDirection;
	private float progress;
	// Use this for initialization
	void Start () {
		leftLimit = transform.position;
		leftLimit.x = leftLimitX;
		rightLimit = transform.position;
		rightLimit.x = rightLimitX;
		initPlayerMovement();
	}
	
	private void initPlayerMovement() {
		startPoint = transform.position;
		if(isLeftDirection) {
			endPoint = leftLimit;
			rotationDirection = Vector3.forward * rotationSpeed;
		} else {
			endPoint = rightLimit;
			rotationDirection = Vector3.back * rotationSpeed;
		}
		progress = 0f;
	}
	
	private void changeDirection() {
		isLeftDirection = !isLeftDirection;
		initPlayerMovement();
	}
	
	// Update is called once per frame
	void Update () {	
		// Each leg lasts moveDelayRate seconds. SmoothStep eases the position, and the spin per
		// frame falls from three times rotationSpeed at the start of a leg to zero at its end.
		progress += (Time.deltaTime / moveDelayRate);

		transform.position = Vector3.Lerp(startPoint, endPoint, Mathf.SmoothStep(0f, 1f, progress));
		transform.Rotate(rotationDirection * Mathf.SmoothStep(3f, 0f, progress));
		// SmoothStep clamps at 1, so the saw sits exactly on the end point when the next leg
		// starts from there.
		if(progress >= 1f) {
			changeDirection();
		}
	}
	
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag.Equals("Player")) {
			PlayerMainController.getPlayerMainController().reduceHealth(1);
		}
	}
}
