/*
 * Draws a weapon icon and a swap button in the top-right corner of the screen, both sized by a
 * screen-to-reference scale that Start computes once. Update refreshes the corner location each
 * frame before OnGUI uses it. Pressing the swap button moves the weapon icon between two offsets,
 * advances both icons' textures and posts a "SwapWeapon" notification.
 */
using UnityEngine;

[System.Serializable]
public class GUIControllerJalvizo : MonoBehaviour
{
	public SwitchGUI weapon = new SwitchGUI();
	
	public Vector2 weapon1Offset = new Vector2(-378, 27);
	public Vector2 weapon2Offset = new Vector2(-378, 27);
	
	public float scaledWidth;
	public float scaledHeight;
	
	public SwitchGUI swap = new SwitchGUI();
	public GUIStyle noGuiStyle;
	
	public Location topRight = new Location();
	
	public void Start(){	
		useGUILayout = false;
		// Reference size used when the aspect ratio falls in none of the bands below, including
		// the exact boundaries 1.2, 1.4, 1.6 and 1.8.
		float wantedWidth = 960;
		float wantedHeight = 640;
		float actualWidth = Screen.width;
		float actualHeight = Screen.height;
		int ratio = 1;
		// Example: 1024x768 gives 1.333, so the reference becomes 960x720 and both scales come out
		// near 1.067.
		if(actualWidth/actualHeight > 1.2f && actualWidth/actualHeight < 1.4f){
			wantedWidth = 960;
			wantedHeight = 720;
			ratio = 0;
		}
		else if(actualWidth/actualHeight > 1.4f && actualWidth/actualHeight < 1.6f){
			wantedWidth = 960;
			wantedHeight = 640;
			ratio = 1;
		}
		else if(actualWidth/actualHeight > 1.6f && actualWidth/actualHeight < 1.8f){
			wantedWidth = 960;
			wantedHeight = 540;
			ratio = 2;
		}
		// Example: 1920x1080 gives 1.778, so the reference is 960x540 and both scales are 2.
		scaledWidth = actualWidth/wantedWidth;
		scaledHeight = actualHeight/wantedHeight;	
	}
	
	public void Update(){
		topRight.updateLocation();
	}
	
	public void OnGUI(){	
		// Drawn size is the texture size times the screen scale times 2.
		GUI.Box(new Rect(topRight.offset.x + weapon.offset.x, topRight.offset.y + weapon.offset.y, weapon.texture.width * scaledWidth * 2, weapon.texture.height * scaledHeight * 2), weapon.texture, noGuiStyle);
		if(GUI.Button(new Rect(topRight.offset.x + swap.offset.x, topRight.offset.y + swap.offset.y, swap.texture.width * scaledWidth * 2, swap.texture.height * scaledHeight * 2), swap.texture, noGuiStyle)){
			// Any offset other than weapon1Offset, including one set elsewhere, switches to
			// weapon1Offset.
			weapon.offset = (weapon.offset == weapon1Offset ? weapon2Offset : weapon1Offset);
			swap.nextTexture();
			weapon.nextTexture();
			NotificationCenter.DefaultCenter().PostNotification(this, "SwapWeapon");
			Debug.Log("SWAP WEAPON");
		}
	}
}
