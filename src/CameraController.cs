/*
 * Keeps the camera's x two units ahead of a followed transform in LateUpdate, clamped between the
 * current check point and the level end; y and z stay as they are.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {
	private Transform cameraFollowTransform;
	private CameraState cameraState;
	private Vector2 cameraLimit;
	// Use this for initialization
	void Start () {
		initCameraState(CameraState.CAMERA_FOLLOW_PLAYER, GameObject.FindGameObjectWithTag("Player").transform);
	}
	
	public void initCameraState(CameraState state, Transform followTransform) {
		cameraState = state;
		cameraFollowTransform = followTransform;
	}
	
	/// <summary>
	/// The limits run from 4 units past the stored check point to 4 units before CheckPoint_End.
	/// For example, check points at 10 and 100 give a range of 14 to 96, so a player at 5 puts the
	/// camera at 14. Level11 skips this and keeps the stored limits.
	/// </summary>
	public void initCameraLimit() {
		if(!Application.loadedLevelName.Equals("Level11")) {
			cameraLimit.x = GameObject.Find(PlayerPrefs.GetString("currentCheckPoint")).transform.position.x + 4f;
			cameraLimit.y = GameObject.Find("CheckPoint_End").transform.position.x - 4f;
		}
	}
	
	void LateUpdate () {
		switch(cameraState) {
		case CameraState.CAMERA_FOLLOW_PLAYER:
		case CameraState.CAMERA_FOLLOW_SKATE:
			Vector3 cameraPosition = transform.position;
			cameraPosition.x = cameraFollowTransform.position.x + 2f;
			cameraPosition.x = Mathf.Clamp(cameraPosition.x, cameraLimit.x, cameraLimit.y);
			transform.position = cameraPosition;
			break;
		default:
			//no specific useful operation
			break;
		}
	}
}
