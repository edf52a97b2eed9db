/*
 * Moves the object linearly over timeDelay seconds per leg, first from its placed position to
 * endPoint. After each leg it either restarts that leg or, with isReverseMovement, alternates
 * between endPoint and startPoint.
 */
using UnityEngine;

public class MoveObject : MonoBehaviour {

	public Vector3 startPoint;
	public Vector3 endPoint;
	public bool isReverseMovement;
	public float timeDelay;

	private Vector3 startPosition;
	private Vector3 endPosition;
	private float progress;

	private bool isStart;
	
	void Start () {
		isStart = true;
		progress = 0.0f;
		startPosition = this.transform.position;
		endPosition = endPoint;
	}

	void toggleEndPoint(){
		if(isStart){
			startPosition = endPoint;
			endPosition = startPoint;
		}else{
			startPosition = startPoint;
			endPosition = endPoint;
		}
		isStart = !isStart;
		progress = 0.0f;
	}

	void Update () {
		// With timeDelay 2, progress reaches 1 after two seconds, and Lerp clamps any overshoot.
		progress = progress + (Time.deltaTime/timeDelay);
		transform.position = Vector3.Lerp(startPosition, endPosition, progress);
		if(progress >= 1.0f){
			if(isReverseMovement){
				toggleEndPoint();
			}else{
				progress  = 0.0f;
			}
			
		}
	}

}
