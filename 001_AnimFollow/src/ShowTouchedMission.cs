/*
 * Represents one story mission marker in the menu and fills the shared mission detail panel when
 * the marker is selected. Awake labels the marker in the system language. Start finds the panel's
 * meshes, materials and the story Go button by scene object name, and moves the hidden and kill
 * submenus aside. Update keeps the marker's material in step with the saved lock state.
 * SetMissionParameters copies one mission's save data into the panel, configures the Go button,
 * remembers the selection per chapter and switches between stealth and sniper objective text.
 */
using UnityEngine;

public class ShowTouchedMission : MonoBehaviour {
	public int id;
	
	public Material missionEnabledMaterial;
	
	public Material missionDisabledMaterial;
	
	//cursors for mission point
	private Ray ray;
	
	private RaycastHit rayHitInfo = new RaycastHit();
	
	private Camera mainCamera;
	
	//savedatastructure
	private ListOfMissionsForSave listOfMissionsForSave;
	
	private ApplicationStateManager applicationStateManager;
	
	private MenuMissionObjectivesManager menuMissionObjectivesManager;
	
	private GameObject selectedMissionIndicator;
	
	//start language management variables
	private string detectedLanguage;
	
	//best time string
	private string bestTimeText_ITA = "Miglior Tempo";
	private string bestTimeText_ENG = "Best Time";
	private string bestTimeText;
		
	//mission string
	private string missionText_ITA = "Missione";
	private string missionText_ENG = "Mission";
	private string missionText;
	private TextMesh missionTextMesh;
	//end language management variables
	
	//start new textures and submenu variables
	private Material storySubMenuMaterial;
	private Material chapterBackgroundMaterial;
	private Material missionImageMaterial;
	
	//skull material
	private Material storySkullMaterial;
	private Material hiddenSkullMaterial;
	private Material killSkullMaterial;
	private Material secretFoundedSkullMaterial;
	
	//text
	private TextMesh missionTitleTextMesh;
	
	
	private TextMesh storyBestTimeTextMesh;
	private TextMesh hiddenBestTimeTextMesh;
	private TextMesh killBestTimeTextMesh;
	private TextMesh hiddenMoneyTextMesh;
	private TextMesh killMoneyTextMesh;
	
	private TextMesh hiddenRequiredTimeTextMesh;
	private TextMesh killRequiredTimeTextMesh;
	
	/// <summary>
	/// The story Go button also supplies the gold and grey skull textures, and the stealth and
	/// sniper submenu textures, that SetMissionParameters uses.
	/// </summary>
	private LoadTouchedMission storyLoadTouchedMission;
	private LoadTouchedMission hiddenLoadTouchedMission;
	private LoadTouchedMission killLoadTouchedMission;
	//end new textures and submenu variables
	
	//start new submenus
	private GameObject AllStorySubmenu;
	private Vector3 AllStorySubmenuStartingPosition;
	
	private Vector3 sniperBestTimeStartingPosition;
	
	private GameObject AllHiddenSubmenu;
	private GameObject AllKillSubmenu;

	/// <summary>
	/// The language is read once here, so these strings do not follow a later change of the system
	/// language.
	/// </summary>
	void Awake (){
		
		detectedLanguage = Application.systemLanguage.ToString();
		if(detectedLanguage == "Italian"){
			bestTimeText = bestTimeText_ITA;
			missionText = missionText_ITA;
		}
		else{
			bestTimeText = bestTimeText_ENG;
			missionText = missionText_ENG;
		}
		
		missionTextMesh = GetComponentInChildren<TextMesh>();
		missionTextMesh.text = missionText + "\n" + (id + 1).ToString();
	}
	// Use this for initialization
	void Start () {
	
		// Every lookup below uses an exact scene object name or tag, so renaming one of these
		// objects leaves its field null and breaks SetMissionParameters.
		mainCamera = GameObject.FindGameObjectWithTag("MainMenuCamera").GetComponent<Camera>();
		applicationStateManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ApplicationStateManager>();
		listOfMissionsForSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<ListOfMissionsForSave>();
		menuMissionObjectivesManager = GameObject.Find("Chapter_Position_#1").GetComponent<MenuMissionObjectivesManager>();
		selectedMissionIndicator = GameObject.Find("SelectedMissionIndicator");
		
		//init submenu texture and objects
		storySubMenuMaterial = GameObject.Find("1 - StorySubmenu").GetComponent<MeshRenderer>().material;
		chapterBackgroundMaterial = GameObject.Find("0a - Chapter1_Background").GetComponent<MeshRenderer>().material;
		missionImageMaterial = GameObject.Find("10 - MissionImage").GetComponent<MeshRenderer>().material;
		
		missionTitleTextMesh = GameObject.Find("13 - MissionTitle").GetComponent<TextMesh>();
		
		storyBestTimeTextMesh = GameObject.Find("11c - StoryBestTimeText").GetComponent<TextMesh>();
		hiddenBestTimeTextMesh = GameObject.Find("11a - HiddenBestTimeText").GetComponent<TextMesh>();
		killBestTimeTextMesh = GameObject.Find("11b - KillBestTimeText").GetComponent<TextMesh>();
		
		storySkullMaterial = GameObject.Find("4a - StorySkull").GetComponent<MeshRenderer>().material;
		hiddenSkullMaterial = GameObject.Find("4b - HiddenSkull").GetComponent<MeshRenderer>().material;
		killSkullMaterial = GameObject.Find("4c - KillSkull").GetComponent<MeshRenderer>().material;
		secretFoundedSkullMaterial = GameObject.Find("4d - SecretFoundedSkull").GetComponent<MeshRenderer>().material;
		
		hiddenMoneyTextMesh = GameObject.Find("13 - HiddenMoneyText").GetComponent<TextMesh>();
		killMoneyTextMesh = GameObject.Find("14 - KillMoneyText").GetComponent<TextMesh>();
		
		hiddenRequiredTimeTextMesh = GameObject.Find("15 - HiddenTimeLimitText").GetComponent<TextMesh>();
		killRequiredTimeTextMesh = GameObject.Find("16 - KillTimeLimitText").GetComponent<TextMesh>();
		
		storyLoadTouchedMission = GameObject.Find("7 - StoryGo_Button").GetComponent<LoadTouchedMission>();
		
		AllStorySubmenu = GameObject.Find("All_Story_Submenu");
		AllStorySubmenuStartingPosition = AllStorySubmenu.transform.localPosition;
		
		AllHiddenSubmenu = GameObject.Find("All_Hidden_Submenu");
		AllKillSubmenu = GameObject.Find("All_Kill_Submenu");
		
		// Both submenus are parked at local position (100, 100, 0) rather than disabled, so they
		// stay active while out of place.
		AllHiddenSubmenu.transform.localPosition = new Vector3(100, 100, 0);
		AllKillSubmenu.transform.localPosition = new Vector3(100, 100, 0);
	}
	
	// Update is called once per frame
	void Update () {
		// This runs every frame, so a mission unlocked elsewhere changes material without being
		// reselected. Comparing and assigning sharedMaterial means no per-object material copy is
		// created.
		if(listOfMissionsForSave.missionList[id].isLocked){
			if(GetComponent<Renderer>().sharedMaterial != missionDisabledMaterial){
				GetComponent<Renderer>().sharedMaterial = missionDisabledMaterial;
			}
		}
		else{
			if(GetComponent<Renderer>().sharedMaterial != missionEnabledMaterial){
				GetComponent<Renderer>().sharedMaterial = missionEnabledMaterial;
			}
		}
	}

	/// <summary>
	/// Same placement as the open-world markers: 0.12 units lower on z than this marker.
	/// </summary>
	void MoveIndicatorOnThisMission(){
		Vector3 wordPosition = transform.position;
		selectedMissionIndicator.transform.position = new Vector3(wordPosition.x, wordPosition.y, wordPosition.z - 0.12f);
	}


	/// <summary>
	/// Takes the mission index as a parameter and reads everything from missionList[_id], not from
	/// this marker's own id field.
	/// </summary>
	public void SetMissionParameters(int _id){
		
		//set title with image
		missionTitleTextMesh.text = missionText + " " + (_id+1).ToString();
		
		//set background image
		missionImageMaterial.mainTexture = GetMissionTexture(_id);
		
		//set money and time interface
		storyBestTimeTextMesh.GetComponent<TextMesh>().text = bestTimeText + "\n" + string.Format("{0}:{1:00}", (int)listOfMissionsForSave.missionList[_id].storyBestTime / 60, (int)listOfMissionsForSave.missionList[_id].storyBestTime % 60);
		// Times are stored in seconds and shown as m:ss, so 75 seconds gives 1:15. The Hidden and
		// Kill labels are fixed text and are not localized, unlike the story label above.
		hiddenBestTimeTextMesh.text = "Hidden\n" + string.Format("{0}:{1:00}", (int)listOfMissionsForSave.missionList[_id].hiddenBestTime / 60, (int)listOfMissionsForSave.missionList[_id].hiddenBestTime % 60);
		killBestTimeTextMesh.text = "Kill\n" + string.Format("{0}:{1:00}", (int)listOfMissionsForSave.missionList[_id].killBestTime / 60, (int)listOfMissionsForSave.missionList[_id].killBestTime % 60);
		
		
		//set skulls
		if(listOfMissionsForSave.missionList[_id].storyGoldSkullTaken){
			// Each of the four skulls shows the gold texture when its save flag is set and the
			// grey one otherwise.
			storySkullMaterial.mainTexture = storyLoadTouchedMission.goldSkullTexture;
		}
		else{
			storySkullMaterial.mainTexture = storyLoadTouchedMission.greySkullTexture;
		}
		
		if(listOfMissionsForSave.missionList[_id].storyRewardTaken_Hidden){
			hiddenSkullMaterial.mainTexture = storyLoadTouchedMission.goldSkullTexture;
		}
		else{
			hiddenSkullMaterial.mainTexture = storyLoadTouchedMission.greySkullTexture;
		}
		
		if(listOfMissionsForSave.missionList[_id].storyRewardTaken_Kill){
			killSkullMaterial.mainTexture = storyLoadTouchedMission.goldSkullTexture;
		}
		else{
			killSkullMaterial.mainTexture = storyLoadTouchedMission.greySkullTexture;
		}
		
		if(listOfMissionsForSave.missionList[_id].secretFounded){
			secretFoundedSkullMaterial.mainTexture = storyLoadTouchedMission.goldSkullTexture;
		}
		else{
			secretFoundedSkullMaterial.mainTexture = storyLoadTouchedMission.greySkullTexture;
		}
		
		// Money amounts are shown through ToString, with no unit.
		hiddenMoneyTextMesh.text = listOfMissionsForSave.missionList[_id].moneyForHiddenMode.ToString();
		killMoneyTextMesh.text = listOfMissionsForSave.missionList[_id].moneyForKillMode.ToString();
		
		// Required times use the same m:ss format, so 300 seconds shows 5:00.
		hiddenRequiredTimeTextMesh.text = string.Format("{0}:{1:00}", (int)listOfMissionsForSave.missionList[_id].secondsForCompleteHiddenMode / 60, (int)listOfMissionsForSave.missionList[_id].secondsForCompleteHiddenMode % 60);
		killRequiredTimeTextMesh.text = string.Format("{0}:{1:00}", (int)listOfMissionsForSave.missionList[_id].secondsForCompleteKillMode / 60, (int)listOfMissionsForSave.missionList[_id].secondsForCompleteKillMode % 60);
		
		//set button parameter
		storyLoadTouchedMission.SetStartMissionButton(listOfMissionsForSave.missionList[_id].sceneName, _id, 0, listOfMissionsForSave.missionList[_id].moneyForStoryMode, 24*60*60, listOfMissionsForSave.missionList[_id].isLocked, storyLoadTouchedMission.missionAccessButtonTexture[listOfMissionsForSave.missionList[_id].isLocked?1:0], listOfMissionsForSave.missionList[_id].secretFounded);
		
		// Mission indices are grouped nine per chapter: 0-8 is chapter 1, 9-17 chapter 2, 18-26
		// chapter 3 and 27-35 chapter 4. An index of 36 or more records no chapter selection.
		if(_id < 9){
			listOfMissionsForSave.chapter1LastMissionSelected = _id;
		}
		else if(_id > 8 && _id < 18){
			listOfMissionsForSave.chapter2LastMissionSelected = _id;
		}
		else if(_id > 17 && _id < 27){
			listOfMissionsForSave.chapter3LastMissionSelected = _id;
		}
		else if(_id > 26 && _id < 36){
			listOfMissionsForSave.chapter4LastMissionSelected = _id;
		}
		
		// The sniper flag chooses both the submenu texture and which objective set the shared
		// MenuMissionObjectivesManager writes, so the two match for the selected mission.
		if(listOfMissionsForSave.missionList[_id].isSniperMission){
			storySubMenuMaterial.mainTexture = storyLoadTouchedMission.sniperMissionTexture;
			menuMissionObjectivesManager.SetSniperMissionObjectiveText();
		}
		else{
			storySubMenuMaterial.mainTexture = storyLoadTouchedMission.stealthMissionTexture;
			menuMissionObjectivesManager.SetStealthMissionObjectiveText();
		}
		
		MoveIndicatorOnThisMission();
	}
	
	/// <summary>
	/// Chapters are counted from 1 but background files from 0, so chapter 1 loads
	/// AreaBackground_0.
	/// </summary>
	public void SetMissionBackground(int chapter){
		chapterBackgroundMaterial.mainTexture = Resources.Load("MissionSelectionTextures/AreaBackgrounds/AreaBackground_" + (chapter-1).ToString()) as Texture;
		
		// Unloading unused assets lets the previous background texture, no longer referenced after
		// the swap, be freed.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Returns null when no texture exists at the path for this index, because the as cast yields
	/// null.
	/// </summary>
	public Texture GetMissionTexture(int _id){
		Texture returnTexture = Resources.Load("MissionSelectionTextures/BackgroundMissions/BackgroundMission_" + _id) as Texture;
		return returnTexture;
	}
}
