using UnityEngine;

/// <summary>
/// The C# scripts' name for the resolution helper on the UsefullScripts object. The design size
/// comes from GlobalAspectRatioGuiManager_J; this adds the GUITexture scale and the aspect class.
/// </summary>
public class GlobalAspectRatioGuiManager_C : GlobalAspectRatioGuiManager_J {

	// Screen pixels per design pixel, for GUITexture pixel insets.
	public Vector2 GetCorrectAspectRatioForGuiTexture ()
	{
		Vector2 designSize = GetCorrectAspectRatio();
		return new Vector2 (Screen.width / designSize.x, Screen.height / designSize.y);
	}
	
	// Aspect class of the screen: 0 = 4:3, 1 = 3:2, 2 = 16:10, 3 = 16:9 (or wider).
	public int GetCorrectScale ()
	{
		float ratio = (float)Screen.width / Screen.height;
		if (ratio < 1.42f)
			return 0;
		if (ratio < 1.55f)
			return 1;
		if (ratio < 1.7f)
			return 2;
		return 3;
	}
}
