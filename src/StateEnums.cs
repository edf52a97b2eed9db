/*
 * Declares the shared state and option enums that game, player, skateboard, enemy, gate, camera
 * and menu code switch on, plus a path interface and terrain enums; it holds only type
 * declarations and no behavior.
 */
using UnityEngine;

/// <summary>
/// Members take implicit values from zero in declaration order, and Unity serializes enum fields as
/// those integers, so inserting or reordering members shifts saved values.
/// </summary>
public enum GameStates { GAME_START, GAME_FAILED, GAME_BUY_LIFE, GAME_COMPLETED };

public enum PlayerMainStates { PLAYER_MAIN_NONE, PLAYER_MAIN_ACTION, PLAYER_MAIN_SKATE };
public enum PlayerActionStates { PLAYER_ACTION_NONE, PLAYER_ACTION_IDLE, PLAYER_ACTION_WALK, PLAYER_ACTION_WALK_TO_IDLE, PLAYER_ACTION_DEAD };
/// <summary>
/// Unlike the other player enums, this one has no NONE member, so its default value is PLAYER_SAD.
/// </summary>
public enum PlayerExpressionStates { PLAYER_SAD, PLAYER_ANGRY, PLAYER_BLINK, PLAYER_HAPPY, PLAYER_HAPPYTONORM, PLAYER_ANGRYTONORM, PLAYER_IDLE};
public enum Direction { DIRECTION_LEFT, DIRECTION_RIGHT };
public enum SkateBoardStates { SKATE_NONE, SKATE_MOVE, SKATE_ROTATE_ZERO, SKATE_FOLLOW_PATH };

public enum RoosterStates { ROOSTER_NONE, ROOSTER_FOLLOW_PATH, ROOSTER_FOLLOW_PLAYER, ROOSTER_MOVE_TO_PATH };
public enum BatStates { BAT_NONE, BAT_FOLLOW_PATH, BAT_FOLLOW_PLAYER, BAT_MOVE_TO_PATH };

public enum Level3GateState { L3_GATE_CLOSED, L3_GATE_OPENING, L3_GATE_CLOSING, L3_GATE_OPENED}

public enum CameraState { CAMERA_FOLLOW_NONE, CAMERA_FOLLOW_PLAYER, CAMERA_FOLLOW_SKATE };
public enum MainMenuStates { MAINMENU_MAIN, MAINMENU_INSTRUCTIONS, MAINMENU_OPTIONS, MAINMENU_STORY, MAINMENU_QUIT};

/// <summary>
/// Implementers expose a single RecreatePath call for rebuilding their path.
/// </summary>
public interface Ferr2D_IPath
{
    void RecreatePath();
}

public enum Ferr2D_LoopMode
{
    Stop,
    Loop,
    Next
}

public enum Ferr2DT_FillMode
{
    Closed,
    Skirt,
    None,
    InvertedClosed
}

public enum Ferr2DT_TerrainDirection
{
    Top,
    Left,
    Right,
    Bottom
}
