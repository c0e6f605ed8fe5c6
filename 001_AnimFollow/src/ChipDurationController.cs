/*
 * Shows a countdown for the active chip on the chip button. Update reads that chip's timers from
 * ChipLevelSaveState each frame and builds timerText. OnGUI draws the text in a GUI matrix scaled
 * from 960x640, only for three chip kinds and only when neither pause flag is set.
 * ChipNumericTimerIsWorking starts or stops tracking a chip ID. BarIsShowing and GameIsPaused only
 * gate the drawing.
 */
using System;
using UnityEngine;

public class ChipDurationController : MonoBehaviour
{

		private PlayerLevelManager playerLevelManager;
		private ChipLevelSaveState chipLevelInformation;
		private EnergyBar energyBarValue;
		private ApplicationStateManager applicationStateManager;
		private Rect timerRectangle;
		public float timerRectangleWidth = 20.0f;
		public float timerRectangleHeight = 16.0f;
		public float timerRectangleX;
		public float timerRectangleY;
		public GUISkin guiSkin;
		private float originalWidth = 960; // The original game resolution
		private float originalHeight = 640; // The original game resolution
		private float percent = 100;
		private float scaledWidth;
		private float scaledHeight;
		private Vector3 scale;
		/// <summary>
		/// Index into chipInformation, where -1 means none. It must be a valid index whenever
		/// showNumericTimer is true, because Update indexes with it.
		/// </summary>
		int actualUsedChipID = -1;
		private bool canShowTimer = true;
		private bool showNumericTimer;
		private string timerText;
		/// <summary>
		/// The trailing newline puts the countdown on a line below the label.
		/// </summary>
		private string readyText_ITA = "Pronto\n";
		private string readyText_ENG = "Ready\n";
		private string waitText_ITA = "Ricarica\n";
		private string waitText_ENG = "Recharge\n";
		private bool gameIsPaused;
		private string readyText;
		private string waitText;
		private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
		private ButtonSelectionManager buttonSelectionManager;
		
		void Start ()
		{
			playerLevelManager = GameObject.FindGameObjectWithTag ("PlayerInformation").GetComponent<PlayerLevelManager> ();
			chipLevelInformation = GameObject.FindGameObjectWithTag ("PlayerInformation").GetComponent<ChipLevelSaveState> ();
			energyBarValue = GetComponent<EnergyBar> ();
			applicationStateManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ApplicationStateManager> ();
		
		}
		
		/// <summary>
		/// Awake runs before Start, so the rectangle and text are ready before Start looks up the
		/// managers.
		/// </summary>
		void Awake ()
		{
				buttonSelectionManager = GetComponent<ButtonSelectionManager> ();
				globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag ("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C> ();
				Vector2 tmp = globalAspectRatioGuiManager_C.GetCorrectAspectRatio ();
				scaledWidth = tmp.x;
				scaledHeight = tmp.y;
															 
				// The public values are percentages of the scaled size. For example,
				// timerRectangleX 50 with scaledWidth 960 gives x = 480.
				timerRectangle = new Rect (timerRectangleX / percent * scaledWidth, timerRectangleY / percent * scaledHeight, timerRectangleWidth / percent * scaledWidth, timerRectangleHeight / percent * scaledHeight);
				
				// Compares the enum's name, so any language other than Italian gets the English
				// texts.
				if (Application.systemLanguage.ToString () == "Italian") {
						readyText = readyText_ITA;
						waitText = waitText_ITA;
				} else {
						readyText = readyText_ENG;
						waitText = waitText_ENG;
				}
				timerText = readyText;
		}
		
		void OnGUI ()
		{
				GUI.skin = guiSkin;
				// An int divided by a float gives a float scale. For example, 1920 / 960 = 2.
				// Everything drawn afterward is scaled by this matrix.
				scale.x = Screen.width / originalWidth; // calculate hor scale
				scale.y = Screen.height / originalHeight; // calculate vert scale
				scale.z = 1;
				var svMat = GUI.matrix; // save current matrix
				GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

				// Both the global pause state and the local flag set by GameIsPaused must be false
				// for anything to draw.
				if (!applicationStateManager.GetPauseState ()) {
						if (showNumericTimer && !gameIsPaused) {
								if (canShowTimer) {
										// Only these three chip kinds show a timer; no text is
										// drawn for the others.
										if (buttonSelectionManager.GetActualItemIDOnButton () == (int)ChipInformation.ChipKind.Brain_HackerProtection ||
												buttonSelectionManager.GetActualItemIDOnButton () == (int)ChipInformation.ChipKind.Camo ||
												buttonSelectionManager.GetActualItemIDOnButton () == (int)ChipInformation.ChipKind.Ghost) {
												// The press result is ignored; the button serves as
												// a display in the skin's ChipTimer style.
												if (GUI.Button (timerRectangle, timerText, "ChipTimer")) {
												}
										}
								}
						}
				}
		}

		/// <summary>
		/// Called with no ID to stop, which resets the index to -1 and clears both flags.
		/// </summary>
		public void ChipNumericTimerIsWorking (bool _show, int _actualChipID = -1)
		{
				actualUsedChipID = _actualChipID;
				showNumericTimer = _show;
				canShowTimer = _show;
		}

		void Update ()
		{

            if (showNumericTimer)
            {
                if (chipLevelInformation.chipInformation[actualUsedChipID].isEquipped)
                {
                    if (chipLevelInformation.chipInformation[actualUsedChipID].isUsingNow)
                    {
                        // There are two phases. While timerToRecharge is below effectDuration, the
                        // remaining effect time is shown. After that, the text shows the recharge
                        // time left, which is waitTimeToRecharge + effectDuration -
                        // timerToRecharge, after waitText. For example, duration 30, wait 60 and
                        // timer 45 give 45 seconds, shown as "Recharge\n45s".
                        if (chipLevelInformation.chipInformation[actualUsedChipID].timerToRecharge < chipLevelInformation.chipInformation[actualUsedChipID].effectDuration)
                        {
                            TimeSpan span = TimeSpan.FromSeconds(chipLevelInformation.chipInformation[actualUsedChipID].effectDuration - chipLevelInformation.chipInformation[actualUsedChipID].timerToRecharge);
                            // A span of 90 seconds formats as "01m30s" and one of 9 seconds as
                            // "09s". Anything under one second gives an empty text.
                            if (span.Minutes > 0)
                            {
                                timerText = String.Format(
                                    "{0:00}m{1:00}s",
                                    span.Minutes,
                                    span.Seconds);
                            }
                            else
                                if (span.Seconds > 0)
                                {
                                    timerText = String.Format(
                                        "{0:00}s",
                                        span.Seconds);
                                }
                                else
                                {
                                    timerText = string.Empty;
                                }
                        }
                        else
                        {
                            TimeSpan span = TimeSpan.FromSeconds(chipLevelInformation.chipInformation[actualUsedChipID].waitTimeToRecharge + chipLevelInformation.chipInformation[actualUsedChipID].effectDuration - chipLevelInformation.chipInformation[actualUsedChipID].timerToRecharge);
                            if (span.Minutes > 0)
                            {
                                timerText = waitText + String.Format(
                                    "{0:00}m{1:00}s",
                                    span.Minutes,
                                    span.Seconds);
                            }
                            else
                                if (span.Seconds > 0)
                                {
                                    timerText = waitText + String.Format(
                                        "{0:00}s",
                                        span.Seconds);

                                }
                                else
                                {
                                    timerText = string.Empty;
                                }
                        }
                    }
                    else
                    {
                        // Once the chip stops being used or is unequipped, tracking stops and the
                        // index returns to -1.
                        ChipNumericTimerIsWorking(false);
                    }
                }
                else
                {
                    ChipNumericTimerIsWorking(false);
                }
                    

            }

		}

		public void GameIsPaused (bool _paused)
		{
				gameIsPaused = _paused;
		}

		/// <summary>
		/// Only the drawing flag changes, so Update keeps refreshing the text while the timer is
		/// hidden.
		/// </summary>
		public void BarIsShowing (bool _show)
		{
				canShowTimer = _show;
		}


}
