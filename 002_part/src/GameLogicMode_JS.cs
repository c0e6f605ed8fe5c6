/*
 * Names the two game logic modes: stealth and shooting enemies.
 */
using System;

[Serializable]
public enum GameLogicMode_JS
{
	Stealth = 0,
	ShootingEnemies = 1,
}
