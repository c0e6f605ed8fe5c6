using System;

/// <summary>
/// Action a shooting-mode enemy plays on reaching the end of its path.
/// </summary>
[Serializable]
public enum DestinationPath_ActionKind
{
	None = 0,
	MeleeHit = 1,
	MoveThings = 2,
	Kick = 3,
	Climb = 4,
	Vault = 5,
}
