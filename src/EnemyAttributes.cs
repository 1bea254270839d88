/*
 * Groups an enemy's tunable settings (paths, stance, movement and shooting modes, speeds,
 * intervals and flags) as public fields, with no logic of its own.
 */
using UnityEngine;
using System;


/// <summary>
/// Serializable lets Unity save these fields and show them in the inspector when a component holds
/// this class as a field.
/// </summary>
[Serializable]
public class EnemyAttributes
{
	public CONTAINS_PATHS _paths;
	public ENEMY_STATANCE _enemyStance;
	public ENEMY_TYPE _enemyMovementType;
	public hoMove.LoopType _enemyLoopType;
	public ENEMY_ALERT_BEHIVOUR _enemyShootingMode;
	public ENEMY_SHOOT_MODE _rifleBurst;

	public float ENEMY_WALK_SPEED = 50f;
	public float ENEMY_RUNNING_SPEED = 200f;
	/// <summary>
	/// Range only limits the inspector slider; code can still assign values outside 0 to 100.
	/// </summary>
	[Range(0f, 100f)]
	public float WAY_POINT_STOP_INTERVAL = 50f;
	
	public bool ENABLE_INVERSE_KINEMATICS = true;

	[Range(0f, 10f)]
	public float ENEMY_SHOOTING_AWAKENING_INTERVAL;
	[Range(3f, 100f)]
	public float ENEMY_SHOOTING_INTENSITY;
	public float ENEMY_LOOK_AHEAD;

	public bool MOVE_TO_PATH;
	public bool ORIENT_TO_PATH;
	public bool CALL_FELLOW_ON_DEATH = false;
	public bool PLACE_FELLOW_ON_SAME_PATH;
	public bool IS_HIGH_PRIORITY;	
	public bool ENEMY_ALERT;
	public bool IS_ON_HIDING_SPOT;
	public bool IS_HIDING_SPOT_AVAILABLE;
	public bool IS_PLAYER_IN_MOVEING_STATE;
	
	public int _backupCount = 0;
	public hoMove _realPath;
	public hoMove _backupPath;
	public EnemyHealth _enemyHealth;
	
	[Header("IK-Offset")]
	public Vector3 _IKLookRotationOFFSet;
	public Transform _backupPosition;
}
