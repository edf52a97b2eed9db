/*
 * Prepares a shareable capture of the completion screen and handles its buttons. Start deletes any
 * earlier screenshot file, gets the plugin object on the Android UI thread and requests a new
 * capture. A share press only sets a flag, and Update waits until the file exists before passing
 * its path to the plugin. The other buttons store progress in PlayerPrefs or load scenes.
 */
using UnityEngine;

public class LevelCompletion : MonoBehaviour {

	private AndroidJavaObject javaPlugins;
	public TextMesh textNumMysteryCollected;
	public TextMesh textNumCoinsCollected;
	public TextMesh textScore;

	private bool isShareImage;
	
	void Start () {
		isShareImage = false;
		// Removing the old file stops Update from sharing an earlier capture before the new one is
		// written.
		if(System.IO.File.Exists(Application.persistentDataPath +"/screenshot.png")){
			System.IO.File.Delete(Application.persistentDataPath +"/screenshot.png");
		}
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			var activity = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
			activity.Call("runOnUiThread", new AndroidJavaRunnable(runOnUiThread));
		}
		Application.CaptureScreenshot("screenshot.png");
	}

	void runOnUiThread() {
		using (AndroidJavaClass javaClass = new AndroidJavaClass("com.torvovo.rollinroll.RollinRollMainActivity")){
			javaPlugins = javaClass.CallStatic<AndroidJavaObject>("GetInstance");
		}
	}

	void Update(){
		if(isShareImage == true && System.IO.File.Exists(Application.persistentDataPath +"/screenshot.png")){
			isShareImage = false;
			javaPlugins.Call("shareImage", Application.persistentDataPath +"/screenshot.png");
		}
	}

	public void updateLevelCompletion(int score, int timeTaken){
		textScore.text = ""+score;
		textNumMysteryCollected.text = "= "+PowerUpController.NumMysteryBoxCollected;
		textNumCoinsCollected.text = "= "+StarPoints.NumCoinCollected;
	}
	
	private void buttonCallBack(GameObject buttonObject){
		string name = buttonObject.name;
		if(name.Equals("Button_Next")){
			isShareImage = false;
			int currentLevel = PlayerPrefs.GetInt("currentLevel");
			currentLevel++;
			// With currentLevel 3 stored and TOTAL_LEVEL 3, the increment gives 4, so the ending
			// scene loads and the stored level stays 3.
			if(currentLevel <= GameConstants.TOTAL_LEVEL){
				string nextLevelPath = "Level"+currentLevel;
				PlayerPrefs.SetInt("isStartCheckPoint" , 0); 
				PlayerPrefs.SetInt("currentLevel" , currentLevel); 
				PlayerPrefs.SetInt("currLevelTime" , 0);
				Application.LoadLevel(nextLevelPath);
			}else{
				Application.LoadLevel("ComleteVideo");
			}
		}else if (name.Equals("Button_Home")){
			Application.LoadLevel("MainMenu");
		}else if (name.Equals("Button_Retry")){
			isShareImage = false;
			Application.LoadLevel(Application.loadedLevel);
		}else if (name.Equals("Button_Share")){
			isShareImage = true;
		}
	}
	
}
