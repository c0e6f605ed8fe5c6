/// <summary>
/// Whether a fake objective trigger brings good or bad news; it picks the sound played.
/// </summary>
public enum NewsKind
{
	Good,
	Bad
}
