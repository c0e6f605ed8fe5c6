/*
 * A GUITexture button is scaled and placed through the aspect-ratio helper at start and hidden
 * while the game is paused. When a touch ends over it, the button tells ThrowedTeddyBearManager to
 * explode the teddy and then disables itself.
 */
using UnityEngine;

public class ButtonTeddyBearExplosion : MonoBehaviour {
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
	private float scaledWidth;
	private float scaledHeight;
	private Vector3 scale;
	private float originalWidth = 960; // The original game resolution
	private float originalHeight = 640; // The original game resolution
	private float percent = 100;
	public ThrowedTeddyBearManager throwedTeddyBearManager;
	private ApplicationStateManager applicationStateManager;
	private GUITexture thisButtonTexture;
	
		// Use this for initialization
		void Start ()
		{
				globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C> ();
				Vector2 tmp = globalAspectRatioGuiManager_C.GetCorrectAspectRatioForGuiTexture ();
				scaledWidth = tmp.x;
				scaledHeight = tmp.y;
				Vector2 thisTextureLocalInset = new Vector2 (GetComponent <GUITexture> ().pixelInset.x, GetComponent <GUITexture> ().pixelInset.y);
				// The authored inset x is measured from the right edge. With Screen.width 1920,
				// inset.x 100 and scaledWidth 2, the left edge lands at 1720. Width and height
				// both use scaledHeight, so the texture keeps its proportions.
				GetComponent <GUITexture> ().pixelInset = new Rect (Screen.width - (thisTextureLocalInset.x * scaledWidth), (thisTextureLocalInset.y * scaledHeight), GetComponent <GUITexture> ().pixelInset.width * scaledHeight, GetComponent <GUITexture> ().pixelInset.height * scaledHeight);
				applicationStateManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ApplicationStateManager> ();
				thisButtonTexture = GetComponent<GUITexture> ();
				// The GUITexture's transform position offsets where its inset is drawn, so
				// detaching it and zeroing the position leaves pixelInset alone to place it.
				transform.parent = null;
				transform.position = Vector3.zero;
				transform.rotation = Quaternion.identity;
		}
		
		public void EnableButton ()
		{
				enabled = true;
				GetComponent <GUITexture> ().enabled = true;
		}
		
		public void DisableButton ()
		{
				enabled = false;
				GetComponent <GUITexture> ().enabled = false;
		}

		void Update ()
		{
				// Update only runs while this component is enabled, so after DisableButton this
				// pause check no longer shows the texture again.
				if (applicationStateManager.GetPauseState ()) {
						if (thisButtonTexture.enabled) {
								thisButtonTexture.enabled = false;
						}
				} else {
						if (!thisButtonTexture.enabled) {
								thisButtonTexture.enabled = true;
						}
				}
				for (int i = 0; i < Input.touchCount; i++) {
						Touch t = Input.GetTouch (i);
						// Only touches that end over the texture count. A touch that started
						// elsewhere and was released on the button still fires it.
						if (t.phase == TouchPhase.Ended) {
								if (GetComponent <GUITexture> ().HitTest (t.position)) {
										throwedTeddyBearManager.ExplodeTeddyFromButton ();
										DisableButton ();
								}
						}
				}
		}




}
