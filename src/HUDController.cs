/*
 * Controls the HUD: the pause, retry and exit buttons, six heart icons, the enemy health bar,
 * coins flying to the HUD, and a power-up countdown. Other code reaches it through the static
 * instance set in Start. To start a countdown, a caller sets ispowerupactive, poweruptype and
 * poweruptime, and Update picks the flag up on the next frame.
 */
using UnityEngine;

public class HUDController : MonoBehaviour {

	public GameObject pauseMenu, coinHud, healthBar, EnemyHealthBar, powerUpTimeObject,powerUpTimeContainer;
	public GameObject HUDMagnet;
	public GameObject HUDSkate;
	private GameObject[] heartArray;
	/// <summary>
	/// Set in Start, so getHudController returns null until Start has run.
	/// </summary>
	private static HUDController hudController;
	public Camera mainCamera;
	public Camera hudCamera;
	public GameController gameController;
	public Sprite[] pauseSprites;
	public bool ispowerupactive;
	public string poweruptype;
	public int poweruptime;

	// Use this for initialization
	void Start () {
		hudController = this;
		 powerUpTimeContainer.SetActive(false);
		// Ordered from HUD_Life6 down to HUD_Life1, so reduceHealth hides icons from the high end
		// first.
		heartArray = new GameObject[] {
			GameObject.Find ("HUD_Life6"), GameObject.Find ("HUD_Life5"), GameObject.Find ("HUD_Life4"), 
			GameObject.Find ("HUD_Life3"), GameObject.Find ("HUD_Life2"), GameObject.Find ("HUD_Life1")
		};
		ispowerupactive = false;
	}

	public static HUDController getHudController()
	{
		return hudController;
	}

	
	// Update is called once per frame
	void Update () {
        if(ispowerupactive)
		{
			// Started from the polled flag, which is cleared at once, so each activation starts
			// one countdown in place of any still running.
			CancelInvoke("powerUpTextTimer");
			InvokeRepeating("powerUpTextTimer", 1, 1);
			ispowerupactive = false;

		}
	}

	/// <summary>
	/// Projects the coin's world position to the screen with the main camera, then back into the
	/// world with the HUD camera, so the coin keeps its screen spot but now sits in HUD space.
	/// endPosition returns the coin counter's position as the target.
	/// </summary>
	public void moveCoin(Transform coinTransform, out Vector3 endPosition) {
		endPosition = Vector3.zero;		// dummy initialization;
		//pseudo collapse the coin object into another layer for future destroying, and just in case
		coinTransform.gameObject.layer = GameConstants.LAYER_HUD;
		Vector3 viewPosition = mainCamera.WorldToScreenPoint(coinTransform.position);
		coinTransform.position = hudCamera.ScreenToWorldPoint(viewPosition);
		endPosition = coinHud.transform.position;
	}
	
	public void buttonCallBack(GameObject buttonObject) {
		//pause
		if(buttonObject.name.Equals("HUD_BTN_Pause")) {
			if(gameController.toggleIsGamePaused()) {
				pauseMenu.SetActive(true);
			} else {
				pauseMenu.SetActive(false);
			}
		}
		// retry
		else if(buttonObject.name.Equals("HUD_BTN_Retry")) {
			// Reset before loading, because Time.timeScale is global and would still be 0 if the
			// game was paused.
			Time.timeScale = 1;	
			Application.LoadLevel(Application.loadedLevel);
		}
		else if(buttonObject.name.Equals("Pause_BTN_Exit")) {
			Time.timeScale = 1;	
			Application.LoadLevel("MainMenu");
		}
	}
	
	/// <summary>
	/// value is the number of hearts left showing, because the loop hides the first 6 minus value
	/// entries. For example, 2 hides Life6 to Life3 and leaves Life2 and Life1 showing, and 0 hides
	/// all six.
	/// </summary>
	public void reduceHealth(int value) {
		for(int i=0;i<=heartArray.Length-1-value;i++) {
			heartArray[i].SetActive(false);
		}
	}
	
	public void resetHealth() {
		for(int i=0; i<=heartArray.Length-1; i++) {
			heartArray[i].SetActive(true);
		}
	}
	
	public void reduceEnemyHealth(int health) {
		Vector3 tempScale = EnemyHealthBar.transform.localScale;
		Vector3 barMin = EnemyHealthBar.renderer.bounds.min;
		if(health <= 0) {
			tempScale.x = 0;
		} else {
			// The x scale shows the health left out of 3; for example, health 2 gives 2/3.
			tempScale.x = (health / 3f);
		}

		EnemyHealthBar.transform.localScale = tempScale;
		Vector3 curPosition = EnemyHealthBar.transform.position;
		// barMin is read before rescaling, so placing the center at the old left edge plus the new
		// half width keeps the left end fixed, and the bar shrinks from the right.
		curPosition.x = barMin.x + EnemyHealthBar.renderer.bounds.extents.x;
		EnemyHealthBar.transform.position = curPosition;
	}

	/// <summary>
	/// Runs once a second: it shows the icon for the power-up type and the current count, then
	/// counts down. For example, a poweruptime of 3 shows 3, 2 and 1, and on the fourth tick sets 0
	/// and hides everything in the same call.
	/// </summary>
	public void powerUpTextTimer()
	{
		
		powerUpTimeContainer.SetActive(true);
		if (poweruptype == "magnet") {
			HUDMagnet.SetActive (true);
		} 
		if (poweruptype == "skate") {
			HUDSkate.SetActive(true);
				}	
		
		powerUpTimeObject.GetComponent<TextMesh>().text = string.Empty + poweruptime;
		poweruptime--;
		if(poweruptime <= -1)
		{
			CancelInvoke("powerUpTextTimer");
			HUDMagnet.SetActive(false);
			HUDSkate.SetActive(false);
			powerUpTimeContainer.SetActive(false);

		}
		
	}
}
