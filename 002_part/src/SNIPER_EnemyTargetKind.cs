/*
 * Marks how a sniper target is treated: normal, kill it, or don't.
 */
using System;

[Serializable]
public enum SNIPER_EnemyTargetKind
{
	NormalEnemy = 0,
	KillThisEnemy = 1,
	DontKillThisEnemy = 2,
}
