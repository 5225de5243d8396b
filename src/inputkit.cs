using UnityEngine;

public enum ControlState
{
  // Waiting for one finger only (no movement or cam rotation)
  WaitingForFirstTouch,
  // Waiting for movement (timed out)
  WaitingForSecondTouch,

  MovingCharacter,
  WaitingForMovement,
  ZoomingCamera,
  RotatingCamera,
  WaitingForNoFingers,
}

/// <summary>
/// ES_IDE is 0, the default for an unset field.
/// </summary>
public enum ENEMY_STATE
{
	ES_IDE = 0, ES_HEAD = 1, 
	ES_SLEEP = 2, ES_DIE = 3,
};

/// <summary>
/// PT_NONE is 0, so a default-initialised field means no prize.
/// </summary>
public enum PRIZE_TYPE
{
	PT_NONE = 0, 
	PT_MUSIC = 1, PT_FIREBALL = 2, PT_ADDBALLS = 3, PT_3BALL = 4,
};
