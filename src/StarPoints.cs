using UnityEngine;

/// <summary>
/// A coin: the player or its Magnet sphere collects it once for GameConstants.STAR_POINT, and it
/// flies into the HUD coin before it is removed.
/// </summary>
public class StarPoints : MonoBehaviour {

	public static int NumCoinCollected;

	public float moveTime = 0.5f;

	private bool isCollected;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private float progress;

	// Use this for initialization
	void Start () {
		// Every coin starts with its level, so the count begins at 0 on each load.
		NumCoinCollected = 0;
		isCollected = false;
	}

	void OnTriggerEnter(Collider other) {
		if(isCollected || !(other.tag.Equals("Player") || other.name.Equals("Magnet"))) {
			return;
		}
		isCollected = true;
		GameObject.Find("GameController").GetComponent<GameController>().addScore(GameConstants.STAR_POINT);
		NumCoinCollected++;
		HUDController.getHudController().moveCoin(transform, out endPosition);
		startPosition = transform.position;
		progress = 0f;
	}

	// Update is called once per frame
	void Update () {
		if(isCollected) {
			progress += Time.deltaTime / moveTime;
			transform.position = Vector3.Lerp(startPosition, endPosition, progress);
			if(progress >= 1.0f) {
				Destroy(gameObject);
			}
		}
	}
}
