// How a guard senses the player (DoneEnemyAI.enemySightBeahaviour); both values let the guard see and hear.
public enum EnemySightBeahaviour
{
	SeeAndHear,
	SeeHear
}
