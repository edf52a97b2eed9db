/*
 * Runs one level session: sound settings, the score and timer carried over in PlayerPrefs, the
 * game state, pause, and the level completion panel. Start restores the score and elapsed time,
 * then ticks the timer every second. initGameStates reacts to failure, the buy-life offer and
 * completion, and Update opens the completion panel two seconds after completion. A level reload
 * carries state only through the PlayerPrefs keys written here.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {

	public CameraController cameraController;
	public CameraController backGroundCameraController;
	public GameObject levelCompletion;
	public TextMesh scoreText, timeText;
	public AudioClip gameBgMusic, completeMusic;

	private PlayerActionController playerActionController;
	private GameStates gameState;
	private GameObject lifeRevival;
	private WWW www;
	public int score;
	private int levelTime;
	private bool isImageCoroutineStarted;
	private bool isGamePaused;
	private float levelCompletionDeltaTime;
	// Use this for initialization
	void Start () {
		// PlayerPrefs reads a missing key as 0, so music and sound stay muted until a nonzero
		// value is stored.
		bool bMusic = PlayerPrefs.GetInt ("music") != 0;
		bool bSound = PlayerPrefs.GetInt ("sound") != 0;
		SoundManager.MuteMusic (!bMusic);
		SoundManager.MuteSFX (!bSound);
		SoundManager.SetVolumeMusic (0.2f);
		SoundManager.SetVolumeSFX (1.0f);

		lifeRevival = GameObject.Find("LifeRevival");
		// Found before it is hidden, because GameObject.Find does not return inactive objects.
		lifeRevival.SetActive(false);
		playerActionController = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerActionController>();
		gameState = GameStates.GAME_START;
		isGamePaused = false;
		// Must come after playerActionController is found, because initGame calls into it.
		initGame();
		levelCompletionDeltaTime = 0f;
		score = PlayerPrefs.GetInt("totalLevelScore");
		// One less than the stored time, because updateLevelTime adds one before it shows
		// anything; the first call below then shows the stored value.
		levelTime = PlayerPrefs.GetInt("currLevelTime") - 1;
		scoreText.text = string.Empty + score;
		updateLevelTime();
		InvokeRepeating("updateLevelTime", 1, 1f);
		SoundManager.Play (gameBgMusic, false);
		// The background clip plays without looping and is started again every 7.3 seconds.
		InvokeRepeating ("replayBG", 7.3f, 7.3f);
	}

	private void replayBG(){
		SoundManager.Play (gameBgMusic, false);
	}
	
	private void initGame() {
		// Written before the cameras compute their limits, because CameraController looks up the
		// check point by this stored name.
		PlayerPrefs.SetString("currentCheckPoint", "CheckPoint_Start");
		cameraController.initCameraLimit();
		playerActionController.initPlayerLimit();
		if(backGroundCameraController != null) {
			backGroundCameraController.initCameraLimit();
		}
	}
	
	public void initGameStates(GameStates state) {
		gameState = state;
		switch(state) {
		case GameStates.GAME_FAILED:
			Invoke("restartLevel", 1f);
			break;
		case GameStates.GAME_BUY_LIFE:
			CancelInvoke("updateLevelTime");
			// If the score is at or below the revival price, no offer is shown: the check point
			// flag and timer are cleared and the level restarts after one second. Otherwise the
			// revival panel opens.
			if(score <=  GameConstants.REVIVAL_MONEY) {
				PlayerPrefs.SetInt("isStartCheckPoint", 0);
				PlayerPrefs.SetInt("currLevelTime", 0);
				Invoke("restartLevel", 1f);
			} else {
				lifeRevival.SetActive(true);
			}
			break;
		case GameStates.GAME_COMPLETED:
			CancelInvoke("updateLevelTime");
			CancelInvoke("replayBG");
			SoundManager.StopMusicImmediately();
			SoundManager.PlaySFX(completeMusic);
			break;
		}
	}
	
	private IEnumerator LoadPicture() {
		string url = "file://" + Application.persistentDataPath + "/screenshot.png";
		WWW www = new WWW(url);
		yield return www;
		// Waits only for what is left of the two seconds since completion. The activeSelf check
		// keeps the panel from being shown again if Update already opened it.
		if(levelCompletionDeltaTime < 2f) {
			yield return new WaitForSeconds(2f - levelCompletionDeltaTime);
		}
		if(!levelCompletion.activeSelf) {
			GameObject.Find("Camera_HUD").SetActive(false);
			levelCompletion.SetActive(true);
			levelCompletion.GetComponent<LevelCompletion>().updateLevelCompletion(score, levelTime);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			SoundManager.StopMusicImmediately();
			Application.LoadLevel("MainMenu");
		}
		switch (gameState) {
		case GameStates.GAME_COMPLETED:
			// Adds up frame time since completion, and the panel opens once the total reaches two
			// seconds.
			levelCompletionDeltaTime += Time.deltaTime;
			if(!levelCompletion.activeSelf && levelCompletionDeltaTime >= 2f) {
				GameObject.Find("Camera_HUD").SetActive(false);
				levelCompletion.SetActive(true);
				levelCompletion.GetComponent<LevelCompletion>().updateLevelCompletion(score, levelTime);
			}
			break;
		}
	}
	
	public void addScore(int value) {
		score += value;
		// The score never drops below zero; for example, 3 plus -5 gives 0.
		if(score < 0) {
			score = 0;
		}
		scoreText.text = string.Empty + score;
	}
	
	/// <summary>
	/// Adds one second and shows the time as mm:ss. For example, 75 gives 01:15, and 65 gives
	/// 01:05, where the branch for one-digit seconds adds the extra zero.
	/// </summary>
	public void updateLevelTime() {
		levelTime++;
		int levelMinute = levelTime / 60;
		int levelSecond = levelTime % 60;
		if(levelSecond < 10) {
			timeText.text = levelMinute.ToString("00") + ":0" + levelSecond;
		} else {
			timeText.text = levelMinute.ToString("00") + ":" + levelSecond;
		}
	}
	
	public GameStates getGameState() {
		return gameState;
	}
	
	private void buttonCallBack(GameObject buttonObject) {
		switch(gameState) {
		case GameStates.GAME_BUY_LIFE:
			if(buttonObject.name.Equals("BTN_Yes")) {
				// Yes pays the revival price and reloads with the check point flag set and the
				// current score and time saved. No keeps the score but reloads with the flag and
				// time cleared.
				score -= GameConstants.REVIVAL_MONEY;
				PlayerPrefs.SetInt("isStartCheckPoint", 1);
				PlayerPrefs.SetInt("totalLevelScore", score);
				PlayerPrefs.SetInt("currLevelTime", levelTime);
				Application.LoadLevel(Application.loadedLevel);
			} else if(buttonObject.name.Equals("BTN_No")) {
				PlayerPrefs.SetInt("isStartCheckPoint", 0);
				PlayerPrefs.SetInt("totalLevelScore", score);
				PlayerPrefs.SetInt("currLevelTime", 0);
				Application.LoadLevel(Application.loadedLevel);
			}
			break;
		}
	}
	
	private void restartLevel() {
		SoundManager.StopMusicImmediately ();
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public bool getIsGamePaused() {
		return isGamePaused;
	}
	
	public bool toggleIsGamePaused() {
		isGamePaused = !isGamePaused;
		if(isGamePaused) {
			// A time scale of 0 freezes time-based updates and physics while the game is paused.
			Time.timeScale = 0;
		} else {
			Time.timeScale = 1;
		}
		return isGamePaused;
	}
}
