/// <summary>
/// Kind of warning a cinematic dialogue trigger gives the player.
/// </summary>
public enum AdvertisementKind
{
	Camera
}
