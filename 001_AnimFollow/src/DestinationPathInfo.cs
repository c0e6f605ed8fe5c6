using System;

/// <summary>
/// Behaviour of an enemy on one path: how it moves, what it does on arrival and how it attacks.
/// </summary>
[Serializable]
public class DestinationPathInfo
{
	public DestinationPath_MovementKind movementKind;
	public DestinationPath_ActionKind actionKind;
	public DestinationPath_AttackKind attackKind;
}
