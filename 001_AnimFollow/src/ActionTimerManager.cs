/*
 * Counts down a number of seconds each frame once ActivateNumericDeadTimerNow starts it, draws
 * what is left in a GUI scaled from 960x640, and on reaching zero stops itself and calls
 * PlayerHasLosed on the LevelLogicManager of the object tagged GameController.
 */
using UnityEngine;

/// <summary>
/// Escape countdown on the Player, shown as minutes:seconds. When it runs out the level is lost
/// (LevelLogicManager.PlayerHasLosed).
/// </summary>
public class ActionTimerManager : MonoBehaviour
{
	public GUISkin guiSkin;
	// Layout in the 960x640 GUI space.
	public Rect timerRectangle = new Rect(400, 20, 160, 60);

	private float originalWidth = 960;
	private float originalHeight = 640;
	private Vector3 scale;

	private bool numericDeadTimerActive;
	private float remainingTime;

	void Update()
	{
		if (!numericDeadTimerActive)
		{
			return;
		}
		remainingTime -= Time.deltaTime;
		if (remainingTime <= 0f)
		{
			// Clamping at zero and clearing the flag here make the loss call happen only once;
			// later frames return at the top.
			remainingTime = 0f;
			numericDeadTimerActive = false;
			GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>().PlayerHasLosed();
		}
	}

	void OnGUI()
	{
		if (!numericDeadTimerActive)
		{
			return;
		}
		if (guiSkin)
		{
			GUI.skin = guiSkin;
		}
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		// Rounds up, so 125.3 seconds left becomes 126 and is shown as 2:06.
		int seconds = Mathf.CeilToInt(remainingTime);
		GUI.Label(timerRectangle, string.Format("{0}:{1:00}", seconds / 60, seconds % 60), "ActionTimer");
	}

	public void ActivateNumericDeadTimerNow(float _seconds)
	{
		remainingTime = _seconds;
		numericDeadTimerActive = true;
	}

	public void DeactivateNumericDeadTimer()
	{
		numericDeadTimerActive = false;
	}
}
