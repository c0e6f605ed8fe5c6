/*
 * Names six GUI manager states, from normal game to sniper, numbered 0 to 5.
 */
using System;

[Serializable]
public enum GUIManagerState
{
	NormalGame = 0,
	ShootingEnemy = 1,
	DragBody = 2,
	Hidden = 3,
	BrainVision = 4,
	Sniper = 5,
}
