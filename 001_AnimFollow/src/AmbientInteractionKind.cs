using System;

/// <summary>
/// Kind of shootable scene object in sniper levels.
/// </summary>
[Serializable]
public enum AmbientInteractionKind
{
	fallingObject = 0,
	electricSparks = 1,
	fire = 2,
	gasValve = 3,
	oilBarrel = 4,
	waterTank = 5,
}
