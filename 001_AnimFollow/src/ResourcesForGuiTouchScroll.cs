using UnityEngine;

/// <summary>
/// Sounds and textures shared by the shop bars and the equipment page.
/// </summary>
public class ResourcesForGuiTouchScroll : MonoBehaviour
{
	public AudioClip allowAudioClip;
	public AudioClip denyAudioClip;
	public Texture2D upgradeToolsTexture;
	public Texture2D upgradeToolsPressedTexture;
	public Texture upgradeToolsWindowTexture;
	public Texture noMoneyDiamondsWindowTexture;
}
