using UnityEngine;

/// <summary>
/// Tutorial screens of a level, on the GameController: one picture per TutorialLevelScreenKind
/// with an OK button. The game goes on underneath; leaving a tutorial trigger counts as OK.
/// </summary>
public class InGameTutorialManager : MonoBehaviour
{
	public bool tutorialsEnabled = true;
	// Screen pictures by TutorialLevelScreenKind.
	public Texture[] tutorialScreens = new Texture[0];
	public GUISkin guiSkin;

	// Layout in the 960x640 GUI space.
	public Rect screenRectangle = new Rect(130, 60, 700, 440);
	public Rect okButtonRectangle = new Rect(400, 520, 160, 80);

	private float originalWidth = 960;
	private float originalHeight = 640;
	private Vector3 scale;

	private bool tutorialScreenShowed;
	private TutorialLevelScreenKind actualScreenKind;

	/// <summary>
	/// A new screen can come only while none is shown.
	/// </summary>
	public bool canShowTutorials
	{
		get { return tutorialsEnabled && !tutorialScreenShowed; }
	}

	void OnGUI()
	{
		if (!tutorialScreenShowed)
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

		int screenID = (int)actualScreenKind;
		if (screenID < tutorialScreens.Length && tutorialScreens[screenID])
		{
			GUI.DrawTexture(screenRectangle, tutorialScreens[screenID]);
		}
		if (GUI.Button(okButtonRectangle, "OK"))
		{
			OkPressed();
		}
	}

	public void ShowTutorialScreen(TutorialTrigger _tutorialTrigger)
	{
		ShowTutorialScreenKind(_tutorialTrigger.tutorialKind);
	}

	public void ShowTutorialScreenKind(TutorialLevelScreenKind _screenKind)
	{
		if (!tutorialsEnabled)
		{
			return;
		}
		actualScreenKind = _screenKind;
		tutorialScreenShowed = true;
	}

	public void ExitedFromTriggerOkSimulation()
	{
		OkPressed();
	}

	private void OkPressed()
	{
		tutorialScreenShowed = false;
	}
}
