/// <summary>
/// The player level that a mission asks for; None when any level may enter.
/// </summary>
public enum RequiredPlayerLevels
{
	None,
	PlayerLevel1,
	PlayerLevel2,
	PlayerLevel3
}
