/// <summary>
/// Which tutorial screen InGameTutorialManager shows; the value indexes its screen list.
/// </summary>
public enum TutorialLevelScreenKind
{
	FightScene
}
