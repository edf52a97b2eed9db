/*
 * Holds compile-time integer constants shared across the game: Unity layer numbers, score and
 * health values, level count, revival cost and audio clip indices.
 */
using UnityEngine;

public class GameConstants {

	// LAYERS
	public const int LAYER_PLAYER 			= 8;
	public const int LAYER_GROUND 			= 9;
	public const int LAYER_PLATFORM 		= 10;
	public const int LAYER_STATIC_COLLIDER  = 11;
	public const int LAYER_ENEMY 			= 12;
	public const int LAYER_CAN_JUMP			= 13;
	public const int LAYER_BACKGROUND		= 14;
	public const int LAYER_MAINMENU			= 15;
	public const int LAYER_LEVEL_COMPLETION = 16;	
	public const int LAYER_HUD				= 17;
	
	// PLAYER INFO
	public const int STAR_POINT				= 200;	// each STAR_POINT = 200 points
	public const int PLAYER_START_HEALTH 	= 3;
	
	// LEVELS
	public const int TOTAL_LEVEL 			= 10;
	
	// REVIVAL
	public const int REVIVAL_MONEY			= 2500;
	
	// AUDIO
	public const int AUD_BG_GAME 			= 0;
	public const int AUD_BG_COMPLETE 		= 1;
	
	/// <summary>
	/// Player sound indices restart at 0, so their values overlap the background-music indices and
	/// only the prefix tells the two sets apart.
	/// </summary>
	public const int AUD_P_LOSS				= 0;
	public const int AUD_P_COLLECT			= 1;
	public const int AUD_P_JUMP				= 2;
	public const int AUD_P_COMPLETE			= 3;
	
}
