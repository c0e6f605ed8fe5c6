/*
 * Represents one open-world mission marker in the menu. Awake finds the shared scene objects,
 * picks the language strings and labels the marker with its number. Start marks the marker enabled
 * or disabled by comparing the player's total skulls with neededSkulls. When the marker is
 * selected, SetOWMissionData fills the detail panel, passes the mission to the Go button, saves it
 * as the last selection and moves the selection indicator onto the marker.
 */
using UnityEngine;

public class OW_ShowTouchedMission : MonoBehaviour {

	public int id;
	public int neededSkulls;
	public string missionLevelName;
	
	
	public Material missionEnabledMaterial;
	
	public Material missionDisabledMaterial;
	
	private PlayerInformation playerInformation;
	
	private bool canEnterMission;
	
	//start language management variables
	private string detectedLanguage;
	
	//best time string
	private string bestTimeText_ITA = "Miglior Tempo";
	private string bestTimeText_ENG = "Best Time";
	private string bestTimeText;
	public TextMesh bestTimeTextMesh;
		
	//mission string
	private string missionText_ITA = "Missione";
	private string missionText_ENG = "Mission";
	private string missionText;
	private TextMesh missionTextMesh;
	
	
	//skull necessary string
	private string skullneededText_ITA = "Necessari";
	private string skullneededText_ENG = "Needed";
	private string skullneededText;
	public TextMesh skullneededTextMesh;
	
	public TextMesh missionTitleTextMesh;
	//end language management variables

	public MeshRenderer imageShowMeshRenderer;
	public MeshRenderer accessDeniedMeshRenderer;

	private OW_LaunchMissionController ow_LaunchMissionController;

	private ListOfMissionsForSave listOfMissionsForSave;
	
	private GameObject selectedMissionIndicator;

	// Use this for initialization
	void Awake () {
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		listOfMissionsForSave = playerInformation.GetComponent<ListOfMissionsForSave>();
		selectedMissionIndicator = GameObject.Find("SelectedMissionIndicator");
		ow_LaunchMissionController = GameObject.Find("8 - OW_Go_Button").GetComponent<OW_LaunchMissionController>();
		
		detectedLanguage = Application.systemLanguage.ToString();
		if(detectedLanguage == "Italian"){
			bestTimeText = bestTimeText_ITA;
			missionText = missionText_ITA;
			skullneededText = skullneededText_ITA;
		}
		else{
			bestTimeText = bestTimeText_ENG;
			missionText = missionText_ENG;
			skullneededText = skullneededText_ENG;
		}
		
		missionTextMesh = GetComponentInChildren<TextMesh>();
		// Numbers shown to the player start at 1, so id 0 is labelled Mission 1.
		missionTextMesh.text = missionText + "\n" + (id + 1).ToString();
	}
	
	void Start (){
		
		// Having exactly the needed number of skulls is enough to unlock the mission.
		if(playerInformation.totalSkulls >= neededSkulls){
			if(GetComponent<Renderer>().material != missionEnabledMaterial){
				GetComponent<Renderer>().material = missionEnabledMaterial;
				canEnterMission = true;
			}
		}
		else{
			if(GetComponent<Renderer>().material != missionDisabledMaterial){
				GetComponent<Renderer>().material = missionDisabledMaterial;
				canEnterMission = false;
			}
		}
	}
	
	public void SetOWMissionData(){
		
		//set title with image
		missionTitleTextMesh.text = missionText + " " + (id+1).ToString();
		
		//set background image
		imageShowMeshRenderer.material.mainTexture = Resources.Load("MissionSelectionTextures/OW_MissionBackgrounds/OW_MissionBackground_" + id) as Texture;
		
		if(canEnterMission){
			accessDeniedMeshRenderer.enabled = false;
		}
		else{
			accessDeniedMeshRenderer.enabled = true;
		}
		// The Go button receives canEnterMission as set in Start, so it shows the denied texture
		// for locked markers.
		ow_LaunchMissionController.SetOW_MissionGoButton(missionLevelName, id, canEnterMission);
		listOfMissionsForSave.owLastMissionSelected = id;
		
		//set text for needed skull to unlock mission
		skullneededTextMesh.text = "x" + neededSkulls.ToString() + " " + skullneededText;
		
		// The best time is stored in seconds and shown as minutes and zero-padded seconds: 125.7
		// is truncated to 125 and becomes 2:05.
		bestTimeTextMesh.text = bestTimeText + "\n" + string.Format("{0}:{1:00}", (int)listOfMissionsForSave.owMissionsBestTime[id] / 60, (int)listOfMissionsForSave.owMissionsBestTime[id] % 60);
		
		MoveIndicatorOnThisMission();
	}
	
	void MoveIndicatorOnThisMission(){
		// transform.position is already in world space, so it is used as it is.
		Vector3 wordPosition = transform.position;
		// The indicator keeps the marker's x and y and is placed 0.12 units lower on z.
		selectedMissionIndicator.transform.position = new Vector3(wordPosition.x, wordPosition.y, wordPosition.z - 0.12f);
	}
	
	
	public bool GetCanEnterMission(){
		return canEnterMission;
	}
}
