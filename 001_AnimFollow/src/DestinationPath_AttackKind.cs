using System;

/// <summary>
/// How a shooting-mode enemy attacks once it has reached the end of its path.
/// </summary>
[Serializable]
public enum DestinationPath_AttackKind
{
	Standing = 0,
	Crouched = 1,
	UpAndDown = 2,
	StrafeToLeft = 3,
	StrafeToRight = 4,
}
