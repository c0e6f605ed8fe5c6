using UnityEngine;

/// <summary>
/// Top bar of money, diamonds and lives on the GameController, shown over the end-of-level and
/// sniper checkpoint screens (mode 1: end of level, with lives; mode 2: sniper checkpoint). It also
/// holds the life screen's confirmation panel and the button sounds of the 3D screens.
/// </summary>
public class InGameUpperBarManager : MonoBehaviour
{
	public LifeButtonsManager lifeButtonsManager;
	public GameObject lifeScreenConfirmation_GO;
	public GameObject lifeScreenConfirmationButtonOk_GO;
	public GameObject lifeScreenConfirmationButtonDeny_GO;
	
	public AudioClip allowSoundClip;
	public AudioClip denySoundClip;
	
	public GUISkin upperBarSkin;
	// Design-space rectangles (960x640).
	public Rect moneyLabelRectangle = new Rect(20, 10, 200, 40);
	public Rect diamondsLabelRectangle = new Rect(240, 10, 200, 40);
	public Rect livesLabelRectangle = new Rect(460, 10, 200, 40);
	
	private bool showUpperBar = false;
	private int upperBarMode;
	private PlayerInformation playerInformation;
	private float originalWidth = 960f;
	private float originalHeight = 640f;
	
	void Awake ()
	{
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		
		// In gameplay scenes the player's touch logic reaches the bar through this reference.
		if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
		{
			GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>().inGameUpperBarManager_ABS = this;
		}
	}
	
	public GameObject GetLifeScreenConfirmationReference ()
	{
		return lifeScreenConfirmation_GO;
	}
	
	public void ShowUpperBar (bool _show, int _mode)
	{
		showUpperBar = _show;
		upperBarMode = _mode;
	}
	
	// The value is returned unchanged, so a call can wrap a button test.
	public bool PlayButtonSound (bool value)
	{
		if (value)
			GetComponent<AudioSource>().PlayOneShot(allowSoundClip);
		return value;
	}
	
	public bool PlayButtonSoundDeny (bool value)
	{
		if (value)
			GetComponent<AudioSource>().PlayOneShot(denySoundClip);
		return value;
	}
	
	void OnGUI ()
	{
		if (!showUpperBar)
			return;
		
		GUI.skin = upperBarSkin;
		Matrix4x4 svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / originalWidth, Screen.height / originalHeight, 1));
		
		GUI.Label(moneyLabelRectangle, playerInformation.totalMoney.ToString());
		GUI.Label(diamondsLabelRectangle, playerInformation.totalDiamonds.ToString());
		if (upperBarMode == 1)
			GUI.Label(livesLabelRectangle, playerInformation.actualNumberOfLives + "/" + playerInformation.maxNumberOfLives);
		
		GUI.matrix = svMat;
	}
}
