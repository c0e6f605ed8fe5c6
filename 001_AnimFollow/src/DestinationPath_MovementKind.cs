using System;

/// <summary>
/// How a shooting-mode enemy moves along its path.
/// </summary>
[Serializable]
public enum DestinationPath_MovementKind
{
	Normal_Walk = 0,
	Normal_Run = 1,
	Strafing_Walk = 2,
	Strafing_Run = 3,
}
