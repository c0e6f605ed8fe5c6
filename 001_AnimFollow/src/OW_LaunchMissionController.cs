/*
 * Drives the open-world mission Go button. SetOW_MissionGoButton stores which mission to launch
 * and shows an allowed or denied texture. If entry is allowed, StartOWMission hides the menu GUI
 * and shows the loading cube. It then moves the main menu camera to the loading position in
 * perspective mode, records the mission on the player's ActualMissionData and loads the
 * RedirectionScreen scene.
 */
using UnityEngine;

public class OW_LaunchMissionController : MonoBehaviour {

	public string missionToStartName;
	public bool canEnterMission;
	public int actualMissionID;
	
	public Texture allowedTexture;
	public Texture deniedTexture;
	
	private Material buttonMaterial;
	
	private MainScreen mainScreen;
	
	//start new variables
	private GameObject gameController;
	private GameObject mainCamera_GO;
	private Camera mainCamera;
	private GameObject cameraPositionLoading;
	private MeshRenderer loadingCubeRendender;
	private LoadingScreenManager loadingScreenManager;
	//end new variables
	
	private ApplicationStateManager applicationStateManager;
	private ActualMissionData actualMissionData;
	// Use this for initialization
	void Start () {
		// Reading .material gives this renderer its own material instance, so swapping its texture
		// does not affect other objects that use the same material.
		buttonMaterial = GetComponent<MeshRenderer>().material;

		gameController = GameObject.FindGameObjectWithTag("GameController");
		mainCamera_GO = GameObject.FindGameObjectWithTag("MainMenuCamera");
		mainCamera = mainCamera_GO.GetComponent<Camera>();
		cameraPositionLoading = GameObject.Find("CameraPositionLoading");
		loadingCubeRendender = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<MeshRenderer>();
		loadingScreenManager = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<LoadingScreenManager>();

		mainScreen = GameObject.Find("MainMenuManager").GetComponent<MainScreen>();
		applicationStateManager = gameController.GetComponent<ApplicationStateManager>();
		actualMissionData = GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>();
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Called by a mission marker when it is selected, so the stored mission is the last one shown.
	/// </summary>
	public void SetOW_MissionGoButton(string _missionName, int _id, bool _canEnter){
		missionToStartName = _missionName;
		actualMissionID = _id;
		canEnterMission = _canEnter;

		if(_canEnter){
			buttonMaterial.mainTexture = allowedTexture;
		}
		else{
			buttonMaterial.mainTexture = deniedTexture;
		}
	}

	public void StartOWMission(){
		// When entry is denied, nothing happens.
		if(canEnterMission){
			gameController.SendMessage("DisableAllGUI");
			mainScreen.upperBarEnabled = false;
			mainScreen.HideBottomButton(true);
			// The loading manager is looked up again if the reference found in Start is missing.
			if(loadingScreenManager !=null){
				loadingScreenManager.SetLoadingTexture();
			}
			else{
				loadingScreenManager = GameObject.FindGameObjectWithTag("LoadingCube").GetComponent<LoadingScreenManager>();
				loadingScreenManager.SetLoadingTexture();
			}
			loadingCubeRendender.enabled = true;
			mainCamera.orthographic = false;
			mainCamera_GO.transform.position = cameraPositionLoading.transform.position;
			mainCamera_GO.transform.rotation = cameraPositionLoading.transform.rotation;
			actualMissionData.SetActualMissionData(missionToStartName, actualMissionID, 5, 0, 0,false);
			Application.LoadLevel("RedirectionScreen");
		}
		else{
		}
	}
}
