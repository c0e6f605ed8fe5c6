/*
 * Backs the start-mission button in the main menu. Start caches scene objects by tag or name and
 * needs all of them present. SetStartMissionButton must run first: it refreshes the confirmation
 * panel for the mission ID, stores the mission's data and shows the access-denied overlay when
 * locked. StartTouchedMission then hides the menu GUI, shows the loading cube with the camera
 * moved to the loading pose, hands the stored data to ActualMissionData and loads the redirection
 * scene.
 */
using UnityEngine;


public class LoadTouchedMission : MonoBehaviour {
	
	public int id;
	public int missionType;
	public int missionMoney;
	public int missionTime;
	
	public bool missionIslocked;
	public bool secretFounded; 
	
	private Material buttonMaterial;
	
	private Ray ray;
	private RaycastHit rayHitInfo = new RaycastHit();
	
	private MainScreen mainScreen;
	
	private GameObject gameController;
	
	private GameObject mainCamera_GO;
	private Camera mainCamera;
	private GameObject cameraPositionLoading;
	
	private MeshRenderer loadingCubeRendender;
	public LoadingScreenManager loadingScreenManager;
	
	/// <summary>
	/// Stays empty until SetStartMissionButton runs, so starting before then hands an empty name to
	/// ActualMissionData.
	/// </summary>
	public string missionToLoad = string.Empty;
	
	private ApplicationStateManager applicationStateManager;
	
	private ActualMissionData actualMissionData;
	
	private ConfirmationScreensManager confirmationScreensManager;
	
	private MeshRenderer accessDeniedMeshRenderer;
	
	public Texture[] missionAccessButtonTexture = new Texture[2];
	
	public Texture goldSkullTexture;
	public Texture greySkullTexture;
	public Texture stealthMissionTexture;
	public Texture sniperMissionTexture;
	
	// Use this for initialization
	void Start () {
		// Every lookup here is by tag or exact object name. A missing object makes the following
		// GetComponent call throw.
		gameController = GameObject.FindGameObjectWithTag("GameController");
		mainCamera_GO = GameObject.FindGameObjectWithTag("MainMenuCamera");
		mainCamera = mainCamera_GO.GetComponent<Camera>();
		cameraPositionLoading = GameObject.Find("CameraPositionLoading");
		loadingCubeRendender = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<MeshRenderer>();
		loadingScreenManager = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<LoadingScreenManager>();
		mainScreen = GameObject.Find("MainMenuManager").GetComponent<MainScreen>();
		confirmationScreensManager = GameObject.Find("ConfirmationScreensManager").GetComponent <ConfirmationScreensManager>();
		accessDeniedMeshRenderer = GameObject.Find("4b - AccessDenied").GetComponent <MeshRenderer>();
		// The overlay starts hidden; SetStartMissionButton turns it on only for locked missions.
		accessDeniedMeshRenderer.enabled = false;
		applicationStateManager = gameController.GetComponent<ApplicationStateManager>();
		actualMissionData = GameObject.FindGameObjectWithTag("Player").GetComponent <ActualMissionData> ();
		// Reading .material gives this button its own material instance, so swapping its texture
		// later leaves other buttons unchanged.
		buttonMaterial = GetComponent<MeshRenderer>().material;
	}
	
	//Populare variabili menu di missione con quelle degli oggetti
	public void SetStartMissionButton(string MissionName, int ID, int MissionType, int money, int time, bool IsLocked, Texture ButtonTexture, bool _secretFounded)
	{
		// Runs before the fields are stored, so the panel reflects the ID passed in, not the
		// previous mission.
		confirmationScreensManager.SetConfirmationScreen (ID);
		
		this.missionToLoad = MissionName;
		this.id = ID;
		this.missionType = MissionType;
		this.missionMoney = money;
		this.missionTime = time;
		this.missionIslocked = IsLocked;
		this.buttonMaterial.mainTexture = ButtonTexture;
		this.secretFounded = _secretFounded;
		
		// Unity's object truth test skips the overlay if it was destroyed or never found.
		if (accessDeniedMeshRenderer) {
			if(IsLocked == true) {
				accessDeniedMeshRenderer.enabled = true;
			}
			else {
				accessDeniedMeshRenderer.enabled = false;
			}
		}
	}
	
	//Quando il pulsante viene premuto
	public void StartTouchedMission()
	{
		// SendMessage calls any DisableAllGUI method on the GameController object's components by
		// name.
		gameController.SendMessage("DisableAllGUI");
		mainScreen.upperBarEnabled = false;
		mainScreen.HideBottomButton(true);
		
		// If the cached manager is null, it is looked up again by the object name "LoadingCube",
		// not by tag as in Start.
		if(loadingScreenManager != null) {
			loadingScreenManager.SetLoadingTexture();
		}
		else {
			loadingScreenManager = GameObject.Find("LoadingCube").GetComponent <LoadingScreenManager>();
			loadingScreenManager.SetLoadingTexture();
		}
		
		loadingCubeRendender.enabled = true;
		
		// Switches the camera to perspective and copies the loading marker's position and
		// rotation, so the loading cube is viewed from that pose.
		mainCamera.orthographic = false;
		
		mainCamera_GO.transform.position = cameraPositionLoading.transform.position;
		mainCamera_GO.transform.rotation = cameraPositionLoading.transform.rotation;
		
		// Passes the fields set by SetStartMissionButton on to the Player's ActualMissionData
		// component, then loads "RedirectionScreen".
		actualMissionData.SetActualMissionData (this.missionToLoad, this.id, this.missionType, this.missionMoney, this.missionTime, this.secretFounded);
		Application.LoadLevel("RedirectionScreen");
	}
}
