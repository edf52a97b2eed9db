using UnityEngine;

/// <summary>
/// An on-screen stick on the left half: the finger that lands there walks the player, its drag
/// from where it landed gives the axis, and lifting it lets the player slow to idle.
/// </summary>
public class RollinRollJoyStick : MonoBehaviour {

	public float dragDistance = 100f;

	private PlayerActionController playerActionController;
	private int fingerId;
	private float startX;

	// Use this for initialization
	void Start () {
		fingerId = -1;
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
	}
	
	// Update is called once per frame
	void Update () {
		for(int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
			if(fingerId == -1 && touch.phase == TouchPhase.Began && touch.position.x < Screen.width / 2) {
				fingerId = touch.fingerId;
				startX = touch.position.x;
				playerActionController.initPlayerState(PlayerActionStates.PLAYER_ACTION_WALK);
			}
			if(touch.fingerId != fingerId) {
				continue;
			}
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				fingerId = -1;
				playerActionController.setHorizontalAxis(0f);
				playerActionController.initPlayerState(PlayerActionStates.PLAYER_ACTION_WALK_TO_IDLE);
			} else {
				playerActionController.setHorizontalAxis(Mathf.Clamp((touch.position.x - startX) / dragDistance, -1f, 1f));
			}
		}
	}

	public int getFingerId() {
		return fingerId;
	}
}
