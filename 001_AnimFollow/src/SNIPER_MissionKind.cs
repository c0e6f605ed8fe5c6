using System;

/// <summary>
/// What ends a sniper horde: every enemy that may be killed is dead, or the enemies marked
/// KillThisEnemy are.
/// </summary>
[Serializable]
public enum SNIPER_MissionKind
{
	KillAllEnemies = 0,
	KillTargets = 1,
}
