/*
 * A single GUITexture button changes its texture and its action to match a ReleaseActionState.
 * SetReleaseActionButton, taking an enum or an int, picks the texture and enables the button. When
 * a touch ends over it, Update calls the matching AnimationControllerAndSync method on the Player
 * and disables the button again. Start places the texture from the right edge with the
 * aspect-ratio helper, like the other GUITexture buttons.
 */
using UnityEngine;

public class ReleaseActionsManager : MonoBehaviour {
	
	
		private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
		private float scaledWidth;
		private float scaledHeight;
		private Vector3 scale;
		/// <summary>
		/// Needs at least three textures in this order: hide, drag body, brain host. The three IDs
		/// below index into it.
		/// </summary>
		public Texture[] buttonTextureList = new Texture[0];
		[HideInInspector]
		public ReleaseActionState releaseActionState;
		private int buttonTextureID_Hide = 0;
		private int buttonTextureID_DragBody = 1;
		private int buttonTextureID_BrainHost = 2;
		private AnimationControllerAndSync animationControllerAndSync;
		private float originalWidth = 960; // The original game resolution
		private float originalHeight = 640; // The original game resolution
		private float percent = 100;

	
		//Start
		void Start ()
		{
				globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C> ();
				Vector2 tmp = globalAspectRatioGuiManager_C.GetCorrectAspectRatioForGuiTexture ();
				scaledWidth = tmp.x;
				scaledHeight = tmp.y;
				Vector2 thisTextureLocalInset = new Vector2 (GetComponent <GUITexture> ().pixelInset.x, GetComponent <GUITexture> ().pixelInset.y);
				// The inset x is measured from the right edge. Width and height both scale by
				// scaledHeight to keep proportions.
				GetComponent <GUITexture> ().pixelInset = new Rect (Screen.width - (thisTextureLocalInset.x * scaledWidth), (thisTextureLocalInset.y * scaledHeight), GetComponent <GUITexture> ().pixelInset.width * scaledHeight, GetComponent <GUITexture> ().pixelInset.height * scaledHeight);
				animationControllerAndSync = GameObject.FindGameObjectWithTag ("Player").GetComponent<AnimationControllerAndSync> ();
		}
		

	
		/// <summary>
		/// The values are 0, 1 and 2, which the int overload of SetReleaseActionButton matches.
		/// </summary>
		public enum ReleaseActionState
		{
				Unhide,
				DropDraggedBody,
				ExitBrainHost}

	;

		public void SetReleaseActionButton (ReleaseActionState _releaseActionState)
		{
				releaseActionState = _releaseActionState;
				switch (_releaseActionState) {
				case ReleaseActionState.Unhide:
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_Hide];
						break;
				case ReleaseActionState.DropDraggedBody:
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_DragBody];
						break;
				case ReleaseActionState.ExitBrainHost:
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_BrainHost];
						break;
				}
				EnableButton ();
		}
		

		/// <summary>
		/// An int of 1 selects DropDraggedBody. A value outside 0 to 2 matches no case, so the
		/// previous state and texture stay but the button is still enabled.
		/// </summary>
		public void SetReleaseActionButton (int _releaseActionState)
		{
				
				switch (_releaseActionState) {
				case (int)ReleaseActionState.Unhide:
						releaseActionState = ReleaseActionState.Unhide;
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_Hide];
						break;
				case (int)ReleaseActionState.DropDraggedBody:
						releaseActionState = ReleaseActionState.DropDraggedBody;
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_DragBody];
						break;
				case (int)ReleaseActionState.ExitBrainHost:
						releaseActionState = ReleaseActionState.ExitBrainHost;
						GetComponent<GUITexture> ().texture = buttonTextureList [buttonTextureID_BrainHost];
						break;
				}
				EnableButton ();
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
					// Only runs while enabled, so taps are ignored until a SetReleaseActionButton
					// call enables the button.
					for (int i = 0; i < Input.touchCount; i++) {
								Touch t = Input.GetTouch (i);
								if (t.phase == TouchPhase.Ended) {
										if (GetComponent <GUITexture> ().HitTest (t.position)) {
												// Each state calls its own action on the player,
												// then hides the button until the next
												// SetReleaseActionButton call.
												switch (releaseActionState) {
												case ReleaseActionState.Unhide:
														animationControllerAndSync.ExitFromHideMode ();
														DisableButton ();
														break;
												case ReleaseActionState.DropDraggedBody:
														animationControllerAndSync.StopMovingGuard ();
														DisableButton ();
														break;
												case ReleaseActionState.ExitBrainHost:
														animationControllerAndSync.DisableEnemyBrainVision ();
														DisableButton ();
														break;
												}
										}
								}
						}
		}
		

}
