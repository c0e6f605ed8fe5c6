/*
 * Keeps the player controller, camera pivot, GUI overlay, notification center and save game
 * manager alive across scene loads, finding each by its scene name at start, and draws an
 * on-screen button that loads the MainScreen scene.
 */
using UnityEngine;

public class BackToMainScreen : MonoBehaviour
{
	public GameObject player_Controller;
	public GameObject cameraPivot;
	public GameObject GUI_Overlay;

	public GameObject NotificationCenter;
	public GameObject saveGameManager;

	// Use this for initialization
	void Start()
	{
		player_Controller = GameObject.Find ("Player_Controller");
		DontDestroyOnLoad(player_Controller);
		
		cameraPivot = GameObject.Find ("PlayerCameraPivot");
		DontDestroyOnLoad(cameraPivot);

		GUI_Overlay = GameObject.Find ("GUI_Overlay");
		DontDestroyOnLoad(GUI_Overlay);

		NotificationCenter = GameObject.Find ("Default Notification Center");
		DontDestroyOnLoad(NotificationCenter);
		
		saveGameManager = GameObject.Find ("Save Game Manager");
		DontDestroyOnLoad(saveGameManager);
	}

	private void OnGUI () 
	{
		// The button is a 200-pixel square at x 0, y 200.
		if(GUI.Button(new Rect (0, 200, 200, 200), "MAIN"))
		{
			Application.LoadLevel("MainScreen");
		}
	}
}
