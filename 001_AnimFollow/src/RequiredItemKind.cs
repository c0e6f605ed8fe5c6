/// <summary>
/// An item that a mission asks for (ConfirmationScreensManager.missionsRequires).
/// </summary>
public enum RequiredItemKind
{
	Medikit,
	Food,
	StealthAttack,
	XRayChip,
	BrainHostChip,
	CameraHackChip
}
