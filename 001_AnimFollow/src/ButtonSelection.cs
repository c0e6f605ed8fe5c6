/*
 * Slides a button, drawn through an EnergyBarRenderer, between a hide position and a show
 * position, and fades it as it moves. Initialize must run before any movement. It takes the
 * positions, speed and fade factor from the manager and leaves the bar at the hide position,
 * transparent and not showing. ShowThisButtonMoving starts MoveButtonToDestination, which runs
 * separate X and Y coroutines. Each of these writes its remaining distance into totalDifference
 * and sets its done flag. The parent waits for both flags, fading by the larger remaining
 * distance, and then snaps to the target. A click reports buttonID and kind back to the manager.
 */
using UnityEngine;
using System.Collections;

public class ButtonSelection : MonoBehaviour {
		/// <summary>
		/// Stays -1 until Initialize gives the real ID.
		/// </summary>
		private int buttonID = -1;
		private EnergyBarToolkit.EnergyBarRenderer energyBarRenderer;
		private float moveSpeed = 0.5f;
		private ButtonSelectionManager buttonSelectionManager;
		private ButtonSelectionManager.SelectionButtonKind selectionButtonKind;
		private Vector2 hidePosition;
		private Vector2 showPosition;
		private bool xDone;
		private bool yDone;
		private float fadeMultiplier;
		private Vector2 totalDifference;

		
		void Awake ()
		{
				energyBarRenderer = GetComponent<EnergyBarToolkit.EnergyBarRenderer>();
			
		}
		
		public void Initialize (ButtonSelectionManager _buttonSelectionManager, int _buttonID, ButtonSelectionManager.SelectionButtonKind _selectionButtonKind, Texture2D _buttonTexture, Vector2 _startPosition, Vector2 _endPosition)
		{
				energyBarRenderer = GetComponent<EnergyBarToolkit.EnergyBarRenderer>();

				hidePosition = _startPosition;
				showPosition = _endPosition;
				energyBarRenderer.screenPosition = hidePosition;
				energyBarRenderer.SetAllButtonTexturesAlpha (0);

				moveSpeed = _buttonSelectionManager.buttonMovingSpeed;
				fadeMultiplier = _buttonSelectionManager.fadeMultiplier;
				buttonSelectionManager = _buttonSelectionManager;
				if (_buttonTexture) {
						energyBarRenderer.SetBaseTexture (_buttonTexture);
				}
				buttonID = _buttonID;
				selectionButtonKind = _selectionButtonKind;
				ShowThisButton (false);
		}

		public int GetButtonID ()
		{
				return buttonID;
		}

		public void ShowThisButton (bool _show)
		{
				energyBarRenderer.BarIsShowing (_show);
				
		}

		public void ShowThisButtonMoving (bool _show)
		{
				// Stops any slide in progress so that two sets of axis coroutines never move the
				// position at once. The flags are cleared because the new axis coroutines set them
				// again.
				StopAllCoroutines ();
				xDone = false;
				yDone = false;
				if (_show) {
						// A show always restarts from hidePosition. A hide starts from wherever
						// the button is now.
						energyBarRenderer.screenPosition = hidePosition;
						StartCoroutine (MoveButtonToDestination (showPosition, _show));
				} else {
						StartCoroutine (MoveButtonToDestination (hidePosition, _show));
				}


	}

		private IEnumerator MoveButtonToDestination (Vector2 _destination, bool _show)
		{
				
				StartCoroutine (MoveButtonOnX (_destination.x));
				StartCoroutine (MoveButtonOnY (_destination.y));
				if (_show) {
						energyBarRenderer.BarIsShowing (_show);
				}
				while (!xDone || !yDone) {
						yield return null;

						if (_show) {
								// Alpha is 0.8 minus the larger remaining distance times
								// fadeMultiplier. For example, 0.2 left with a multiplier of 2
								// gives 0.4, which rises to 0.8 on arrival.
								energyBarRenderer.SetAllButtonTexturesAlpha (0.8f - (totalDifference.x > totalDifference.y ? totalDifference.x * fadeMultiplier : totalDifference.y * fadeMultiplier));
						} else {
								energyBarRenderer.SetAllButtonTexturesAlpha (totalDifference.x > totalDifference.y ? totalDifference.x * fadeMultiplier : totalDifference.y * fadeMultiplier);
						}
				}
				// The axis steps can overshoot by up to one frame's move, so the position is set
				// exactly here.
				energyBarRenderer.screenPosition = _destination;
				if (!_show) {
						// A hide switches the bar off only after the slide, while a show switches
						// it on before the slide.
						energyBarRenderer.BarIsShowing (_show);
				}

		}
		
		private IEnumerator MoveButtonOnX (float _destination)
		{
				// Mathf.Sign gives 1 for zero or positive values, so difference becomes the
				// absolute distance. For example, a target of 0.2 from 0.5 gives -0.3, so sign is
				// -1 and distance is 0.3. Both branches then cut the distance by moveSpeed times
				// deltaTime each frame. A zero distance skips the loop and marks X done at once.
				float difference = _destination - energyBarRenderer.screenPosition.x;
				float sign = Mathf.Sign (difference) == 1 ? +1 : -1;
				difference *= sign;
				while (difference > 0) {
						yield return null;
						float deviation = moveSpeed * sign * Time.deltaTime;
						if (sign >= 0) {
								difference -= deviation;
						} else {
								difference += deviation;
						}
						energyBarRenderer.screenPosition.x += deviation;
						totalDifference.x = difference;
				}
				xDone = true;
		}
		
		/// <summary>
		/// Mirrors MoveButtonOnX for the vertical axis.
		/// </summary>
		private IEnumerator MoveButtonOnY (float _destination)
		{
				
				float difference = _destination - energyBarRenderer.screenPosition.y;
				float sign = Mathf.Sign (difference) == 1 ? +1 : -1;
				difference *= sign;
				while (difference > 0) {
						
						yield return null;
						float deviation = moveSpeed * sign * Time.deltaTime;
						if (sign >= 0) {
								difference -= deviation;
						} else {
								difference += deviation;
						}
						energyBarRenderer.screenPosition.y += deviation;
						totalDifference.y = difference;
						
						
				}
				yDone = true;
				
		}

		public void ButtonClicked ()
		{
				buttonSelectionManager.SelectionMaded (buttonID, selectionButtonKind);
		}

}
