/*
 * Shows one facial expression at a time by activating the matching animation object and
 * deactivating the others, and on a timer returns the face to idle or makes it blink. Other code
 * can call initPlayerExpressionState to show angry, happy or sad faces or the transitions back to
 * normal.
 */
using UnityEngine;

public class PlayerExpressionController : MonoBehaviour {

	public GameObject PlayerSadAnim;
	public GameObject PlayerHappyAnim;
	public GameObject PlayerAngryAnim;
	public GameObject PlayerBlinkAnim;
	public GameObject PlayerHappytoNormAnim;
	public GameObject PlayerAngrytoNormAnim;
	private float gametime;
	private PlayerExpressionStates playerExpState;
	// Use this for initialization
	void Start () 
	{
		initPlayerExpressionState (PlayerExpressionStates.PLAYER_IDLE);

	}
	
	// Update is called once per frame
	void Update () 
	{

		// Checks whole seconds of game time, so each branch fires every frame for a full second.
		// During seconds 5, 15 and 25 the face is idle; during 0, 10 and 20 both branches fire and
		// the later blink call wins.
		gametime = Time.time;
		if (((int)gametime % 5) == 0) 
		{
			initPlayerExpressionState (PlayerExpressionStates.PLAYER_IDLE);
		}
		if (((int)gametime % 10) == 0) 
		{
			initPlayerExpressionState (PlayerExpressionStates.PLAYER_BLINK);
		}
		
		
	}
	
	/// <summary>
	/// Each case turns on at most one of the six animation objects, and PLAYER_IDLE turns all of
	/// them off. Calling it again every frame just re-applies the same SetActive values.
	/// </summary>
	public void initPlayerExpressionState(PlayerExpressionStates state) 
	{
		playerExpState = state;
		
		switch(playerExpState) {
		case PlayerExpressionStates.PLAYER_ANGRY:
			PlayerAngryAnim.SetActive(true);
			PlayerHappyAnim.SetActive(false);
			PlayerBlinkAnim.SetActive(false);
			PlayerSadAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			PlayerAngrytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_BLINK:
			
			PlayerBlinkAnim.SetActive(true);
			PlayerAngryAnim.SetActive(false);
			PlayerHappyAnim.SetActive(false);
			PlayerSadAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			PlayerAngrytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_HAPPY:
			
			PlayerHappyAnim.SetActive(true);
			PlayerBlinkAnim.SetActive(false);
			PlayerAngryAnim.SetActive(false);
			PlayerSadAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			PlayerAngrytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_SAD:
			
			PlayerSadAnim.SetActive(true);
			PlayerBlinkAnim.SetActive(false);
			PlayerAngryAnim.SetActive(false);
			PlayerHappyAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			PlayerAngrytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_IDLE:
			
			PlayerSadAnim.SetActive(false);
			PlayerBlinkAnim.SetActive(false);
			PlayerAngryAnim.SetActive(false);
			PlayerHappyAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			PlayerAngrytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_ANGRYTONORM:
			
			PlayerAngrytoNormAnim.SetActive(true);
			PlayerSadAnim.SetActive(false);
			PlayerBlinkAnim.SetActive(false);
			PlayerAngryAnim.SetActive(false);
			PlayerHappyAnim.SetActive(false);
			PlayerHappytoNormAnim.SetActive(false);
			break;
		case PlayerExpressionStates.PLAYER_HAPPYTONORM:
			
			PlayerHappytoNormAnim.SetActive(true);
			PlayerAngrytoNormAnim.SetActive(false);
			PlayerSadAnim.SetActive(false);
			PlayerBlinkAnim.SetActive(false);
			PlayerAngryAnim.SetActive(false);
			PlayerHappyAnim.SetActive(false);
			break;

		}
		
	}
	
	
}
