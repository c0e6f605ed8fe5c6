/*
 * Picks a GUI target size of width 960 whose height follows the screen's aspect ratio. The size is
 * computed lazily on the first GetCorrectAspectRatio call and cached in the private fields.
 */
using UnityEngine;

[System.Serializable]
public class GlobalAspectRatioGuiManager_J : MonoBehaviour {
	private float scaledWidth, scaledHeight;
	private float originalWidth = 960;
	private float originalHeight = 640;
	private float percent = 100;
	private Vector3 scale;
	private float scaledHeightModifier;
	public void Initialize () {
		// desired target size
		float targetWidth = 960;
		float targetHeight = 640;
		
		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		int mode = 1;
		
		// A 4:3 screen gives 1.333 and 960x720. Bounds are strict, so 1280x800 (exactly 1.6)
		// matches no band and keeps 960x640.
		if ((screenWidth / screenHeight > 1.2f) && (screenWidth / screenHeight < 1.4f)) { 
			targetWidth = 960;
			targetHeight = 720;
			mode = 0;
		} else if ((screenWidth / screenHeight > 1.4f) && (screenWidth / screenHeight < 1.6f)) { 
			targetWidth = 960;
			targetHeight = 640;
			mode = 1;
		} else if ((screenWidth / screenHeight > 1.6f) && (screenWidth / screenHeight < 1.8f)) { // for 16:9
			targetWidth = 960;
			targetHeight = 540;
			mode = 2;
		}
		
		// Offset from the 640 base height, for example 100 for 16:9 or -80 for 4:3.
		scaledHeightModifier = 640 - targetHeight;
		scaledWidth = targetWidth;
		scaledHeight = targetHeight;
	}
	
	public Vector2 GetCorrectAspectRatio ()
	{
		// A width of zero means Initialize has not run yet, because Initialize always sets the
		// width to 960.
		if (scaledWidth == 0)
		Initialize();
		
		return new Vector2 (scaledWidth,scaledHeight);
	}
	
	public void Main () {}
}
