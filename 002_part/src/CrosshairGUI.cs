using UnityEngine;

/// <summary>
/// Crosshair of the aimed fire weapon, drawn while the crosshair button is enabled. The guns
/// cast their rays through GetCrossHairLocation and swap crosshair.texture among
/// crosshair.switchableTextures (0 off target, 2 on target); SetCrossHairTexture picks the one
/// of the weapon entering aim mode.
/// </summary>
public class CrosshairGUI : MonoBehaviour
{
	[System.Serializable]
	public class Crosshair
	{
		public Texture texture;
		public Texture[] switchableTextures = new Texture[3];
		// Size in pixels of the 960x640 design space
		public Vector2 size = new Vector2(64, 64);
	}

	public Crosshair crosshair = new Crosshair();
	// Crosshair centre as a fraction of the screen, from the bottom-left corner
	public Vector2 screenPosition = new Vector2(0.5f, 0.5f);

	private bool showCrossHair;

	public Vector3 GetCrossHairLocation()
	{
		return new Vector3(Screen.width * screenPosition.x, Screen.height * screenPosition.y, 0);
	}

	public void SetCrossHairTexture(int _textureIndex)
	{
		crosshair.texture = crosshair.switchableTextures[_textureIndex];
	}

	public void EnableCrossHair()
	{
		showCrossHair = true;
	}

	public void DisableCrossHair()
	{
		showCrossHair = false;
	}

	void OnGUI()
	{
		if (!showCrossHair || crosshair.texture == null)
			return;

		float scale = Screen.height / 640f;
		Vector3 location = GetCrossHairLocation();
		float width = crosshair.size.x * scale;
		float height = crosshair.size.y * scale;
		// OnGUI counts y from the top
		GUI.DrawTexture(new Rect(location.x - width / 2, Screen.height - location.y - height / 2, width, height), crosshair.texture);
	}
}
