/*
 * Collects the literal strings used for scene names, object tags, hierarchy lookups and
 * PlayerPrefs keys, so each spelling lives in one place as a compile-time constant.
 */
using UnityEngine;

public class GameStrings {
	// SCENE NAME
	public const string s_SN_Scene_Name 		= "Level";
	/// <summary>
	/// Ends in 11, one above the TOTAL_LEVEL count of 10.
	/// </summary>
	public const string s_SN_Boss_Scene			= "Level11";
	
	// GAME OBJECT TAGS
	public const string s_GO_Tag_Player			= "Player";
	public const string s_GO_Tag_Enemy			= "Enemy";
	public const string s_GO_Tag_GameController	= "GameController";
	public const string s_GO_Tag_MovingPlatform	= "MovingPlatform";
	public const string s_GO_Tag_DestroyRestart	= "DestroyRestart";
	/// <summary>
	/// The value is "Coins", so tagged objects must carry that text, not the constant's name.
	/// </summary>
	public const string s_GO_Tag_StarPoints		= "Coins";
	
	// HIERARCHY NAMES
	public const string s_Hier_Name_CheckStart	= "CheckPoint_Start";
	public const string s_Hier_Name_CheckEnd	= "CheckPoint_End";
	public const string s_Hier_Audio_Controller	= "AudioController";
	
	// PlayerPrefs
	public const string s_PP_IsFileExist		= "isFileExist";
	public const string s_PP_LevelUnlocked		= "levelUnlocked";
	public const string s_PP_Music				= "music";
	public const string s_PP_Sound				= "sound";
	public const string s_PP_IsStartCheckPoint	= "isStartCheckPoint";
	public const string s_PP_CurrentLevel		= "currentLevel";
	public const string s_PP_CurrentCheckPoint	= "currentCheckPoint";
	public const string s_PP_CurrentRevivalCP	= "currRevivalCheckPoint";
	public const string s_PP_CurrLevelTime		= "currLevelTime";
	public const string s_PP_TotalLevelScore	= "totalLevelScore";
	public const string s_PP_BossStage			= "BossStage";
}
