using UnityEngine;

/// <summary>
/// Dialogue box on the GameController: a speaker picture and a line of text in the system
/// language, hidden again after dialogueShowTime. In the shop tutorial the lines stay until the
/// next one replaces them.
/// </summary>
public class DialogueSystem : MonoBehaviour
{
	public string ow_missionCompleteITA;
	public string ow_missionCompleteENG;
	public string cantFinishIfGuardsAlerted_ITA;
	public string cantFinishIfGuardsAlerted_ENG;
	public string story_CameraAdvertisement_ITA;
	public string story_CameraAdvertisement_ENG;
	public string pickedObject_ITA;
	public string pickedObject_ENG;

	public int pictureID_Player = 0;
	// Speaker pictures by picture ID.
	public Texture[] dialoguePictures = new Texture[0];
	// Icons of picked objects by Item.dialoguePickedObjectIconID.
	public Texture[] pickedObjectIcons = new Texture[0];

	public float dialogueShowTime = 4f;
	public GUISkin guiSkin;

	// Layout in the 960x640 GUI space.
	public Rect pictureRectangle = new Rect(20, 480, 130, 130);
	public Rect textRectangle = new Rect(160, 490, 760, 120);

	private float originalWidth = 960;
	private float originalHeight = 640;
	private Vector3 scale;

	private bool showDialogue;
	private bool isObjectiveDialogue;
	private bool dialogueForTutorial;
	private float dialogueTimer;
	private string actualText = string.Empty;
	private Texture actualPicture;
	private bool isItalian;

	void Awake()
	{
		isItalian = Application.systemLanguage.ToString() == "Italian";
	}

	void Update()
	{
		if (showDialogue && !dialogueForTutorial)
		{
			dialogueTimer += Time.deltaTime;
			if (dialogueTimer > dialogueShowTime)
			{
				showDialogue = false;
			}
		}
	}

	void OnGUI()
	{
		if (!showDialogue)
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

		if (actualPicture)
		{
			GUI.DrawTexture(pictureRectangle, actualPicture);
		}
		GUI.Label(textRectangle, actualText, isObjectiveDialogue ? "ObjectiveDialogue" : "Dialogue");
	}

	/// <summary>
	/// Shows the line in the system language. _isObjective marks a mission objective description;
	/// _dialogueAudio, when given, is played with it.
	/// </summary>
	public void ShowTemporizedDialogue(string _textITA, string _textENG, bool _isObjective, AudioClip _dialogueAudio, int _pictureID)
	{
		Texture picture = null;
		if (_pictureID >= 0 && _pictureID < dialoguePictures.Length)
		{
			picture = dialoguePictures[_pictureID];
		}
		ShowDialogue(isItalian ? _textITA : _textENG, picture, _isObjective);

		if (_dialogueAudio)
		{
			AudioSource.PlayClipAtPoint(_dialogueAudio, transform.position);
		}
	}

	/// <summary>
	/// Sent by Item when something is picked up in a level; a negative icon ID shows nothing.
	/// </summary>
	void ShowPickedObjectTemporizedDialogue(int _iconID)
	{
		if (_iconID < 0)
		{
			return;
		}
		Texture icon = null;
		if (_iconID < pickedObjectIcons.Length)
		{
			icon = pickedObjectIcons[_iconID];
		}
		ShowDialogue(isItalian ? pickedObject_ITA : pickedObject_ENG, icon, false);
	}

	public void DialogueForTutorial(bool _tutorial)
	{
		dialogueForTutorial = _tutorial;
		dialogueTimer = 0;
	}

	public void DisableDialogForced()
	{
		showDialogue = false;
	}

	private void ShowDialogue(string _text, Texture _picture, bool _isObjective)
	{
		actualText = _text;
		actualPicture = _picture;
		isObjectiveDialogue = _isObjective;
		dialogueTimer = 0;
		showDialogue = true;
	}
}
