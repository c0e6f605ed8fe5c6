using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class OrdeClass{
	public SNIPER_MissionKind missionKind;

	public int earning;
	[HideInInspector] public int enemyDiedCounter;

	[HideInInspector] public int totalNormalBullets = 10000;
	[HideInInspector] public int targetCount = 1;

	public float duration = 10f;
    public int[] introActionSceneWaitTime = new int[0];
    public GameObject[] introActionSceneList = new GameObject[0];
    public int[] actionSceneWaitTime = new int[0];
    public GameObject[] actionSceneList = new GameObject[0];
}

public class EnemyOrdeChackpointScreenManager : MonoBehaviour {
	//SNIPER
	private EnergyBarToolkit.EnergyBarRenderer shootButton;
	private EnergyBarToolkit.EnergyBarRenderer zoomButton;
	private Sniper_SliderZoomController zoomSliderButton;
	private EnergyBarToolkit.EnergyBarRenderer energyBar;
	private EnergyBarToolkit.EnergyBarRenderer pauseButton;
	private EnergyBarToolkit.EnergyBarRenderer ammoCouterBar;
	
	private ApplicationStateManager applicationStateManager;
	private PlayerInformation playerInformation;
	private TouchLogic touchLogic;
	private EnemyOrdeSpawner enemyOrdeSpawner;
	
	public GameObject CheckpointObject;
	public GameObject StartingObject;
	
	public Camera sniperCheckPointCamera;
	
	public TextMesh ordeNumberTextMesh;
	public TextMesh totalEarningTextMesh;
	public TextMesh killedCounterTextMesh;
	public TextMesh ordeTimerTextMesh;
	private string totalEarnedString = string.Empty;
	
	private int actualOrde;
	private float timeForComplete;
	private int earning;
	private int enemyKilledCounter;

	private string languageDetected;
	private int accumulatedMoney;
	private int accumulatedKill;
	
	private GameObject sniperGun;
	
	public TextMesh perforatingBulletCountTextMesh;
	public TextMesh explosiveBulletCountTextMesh;
	public TextMesh poisonedBulletCountTextMesh;
	public TextMesh startingScreenPerforatingBulletCountTextMesh;
	public TextMesh startingScreenExplosiveBulletCountTextMesh;
	public TextMesh startingScreenPoisonedBulletCountTextMesh;
	private SniperBulletManager sniperBulletManager;
	private string perforatingBulletText;
	public string perforatingBulletText_ITA;
	public string perforatingBulletText_ENG;
	private string explosiveBulletText;
	public string explosiveBulletText_ITA;
	public string explosiveBulletText_ENG;
	private string poisonedBulletText;
	public string poisonedBulletText_ITA;
	public string poisonedBulletText_ENG;
	
	public TextMesh prepareTextMesh;
	private string prepareText;
	public string prepare_ITA;
	public string prepare_ENG;
	public TextMesh congratulationsTextMesh;
	private string congratulationsText;
	public string congratulations_ITA;
	public string congratulations_ENG;
	public TextMesh ordeTextMesh;
	private string ordeText;
	public string ordeText_ITA;
	public string ordeText_ENG;
	public TextMesh completeTextMesh;
	private string completeText;
	public string complete_ITA;
	public string complete_ENG;
	public TextMesh killedEnemiesTextMesh;
	private string killedEnemiesText;
	public string killedEnemies_ITA;
	public string killedEnemies_ENG;
	
	public TextMesh equipmentTextMesh;
	public TextMesh startingScreenEquipmentTextMesh;
	private string equipmentText;
	public string equipment_ITA;
	public string equipment_ENG;
	
	public TextMesh buyPerforantTextMesh;
	public TextMesh startingScreenbuyPerforantTextMesh;
	public TextMesh buyExplosiveTextMesh;
	public TextMesh startingScreenbuyExplosiveTextMesh;
	public TextMesh buyPoisonedTextMesh;
	public TextMesh startingScreenbuyPoisonedTextMesh;
	private string buyBulletsText;
	public string buyBulletsText_ITA;
	public string buyBulletsText_ENG;
	private GameObject perforantBulletButton;
	private GameObject explosiveBulletButton;
	private GameObject poisonedBulletButton;
	
	private int[] sniperBulletsCount = new int[4];
	public int costOfPerforantBullets = 1;
	public int costOfExplosiveBullets = 2;
	public int costOfPoisonedBullets = 3;
	
	private InGameUpperBarManager inGameUpperBarManager;
	private DonePlayerHealth donePlayerHealth;
	
	private ActualMissionData actualMissionData;



	static private Dictionary<string,int> dkt;

	void Awake(){
		CheckpointObject.transform.localPosition = new Vector3 (0f, 5f, 0f);
		StartingObject.transform.localPosition = Vector3.zero;

		//sniper
		sniperGun = GameObject.Find ("M24_Gun");
		sniperBulletManager = sniperGun.GetComponent<SniperBulletManager> ();
		
		shootButton = GameObject.Find ("SniperButtonFire").GetComponent<EnergyBarToolkit.EnergyBarRenderer> ();
		zoomButton = GameObject.Find ("SniperButtonAim").GetComponent<EnergyBarToolkit.EnergyBarRenderer> ();
		zoomSliderButton = GameObject.Find ("ZoomCamera").GetComponent<Sniper_SliderZoomController> ();
		energyBar = GameObject.Find ("BarEnergy").GetComponent<EnergyBarToolkit.EnergyBarRenderer> ();
		pauseButton = GameObject.Find ("PauseButton").GetComponent<EnergyBarToolkit.EnergyBarRenderer> ();
		ammoCouterBar = GameObject.Find ("SniperAmmoCounter").GetComponent<EnergyBarToolkit.EnergyBarRenderer> ();
		
		applicationStateManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<ApplicationStateManager> ();
		inGameUpperBarManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<InGameUpperBarManager> ();
		playerInformation = GameObject.FindGameObjectWithTag ("PlayerInformation").GetComponent<PlayerInformation> ();
		touchLogic = GameObject.FindWithTag ("Player").GetComponent<TouchLogic> ();
		
		donePlayerHealth = GameObject.FindWithTag ("Player").GetComponent<DonePlayerHealth>();
		actualMissionData = GameObject.FindWithTag ("Player").GetComponent<ActualMissionData> ();
		
		enemyOrdeSpawner = GameObject.Find ("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner> ();
		touchLogic.enemyOrdeChackpointScreenManager_ABS = this;
		
		perforantBulletButton = GameObject.Find ("Sniper_Button_PerforantEquip");
		explosiveBulletButton = GameObject.Find ("Sniper_Button_ExplosiveEquip");
		poisonedBulletButton = GameObject.Find ("Sniper_Button_PoisonedEquip");
		

		languageDetected = Application.systemLanguage.ToString ();

		switch (languageDetected) {
			case "Italian" :
				prepareText = prepare_ITA;
				congratulationsText = congratulations_ITA;
				ordeText = ordeText_ITA;
				completeText = complete_ITA;
				killedEnemiesText = killedEnemies_ITA;
				equipmentText = equipment_ITA;
				perforatingBulletText = perforatingBulletText_ITA;
				explosiveBulletText = explosiveBulletText_ITA;
				poisonedBulletText = poisonedBulletText_ITA;
				buyBulletsText = buyBulletsText_ITA;
				break;
			case "English" :
				prepareText = prepare_ENG;
				congratulationsText = congratulations_ENG;
				ordeText = ordeText_ENG;
				completeText = complete_ENG;
				killedEnemiesText = killedEnemies_ENG;
				equipmentText = equipment_ENG;
				perforatingBulletText = perforatingBulletText_ENG;
				explosiveBulletText = explosiveBulletText_ENG;
				poisonedBulletText = poisonedBulletText_ENG;
				buyBulletsText = buyBulletsText_ENG;
				break;
			default :
				prepareText = prepare_ENG;
				congratulationsText = congratulations_ENG;
				ordeText = ordeText_ENG;
				completeText = complete_ENG;
				killedEnemiesText = killedEnemies_ENG;
				equipmentText = equipment_ENG;
				perforatingBulletText = perforatingBulletText_ENG;
				explosiveBulletText = explosiveBulletText_ENG;
				poisonedBulletText = poisonedBulletText_ENG;
				buyBulletsText = buyBulletsText_ENG;
				break;
		}
		
		earning = 0;
		enemyKilledCounter = 0;
		int[] bulletsLeft = sniperBulletManager.GetBulletCountForStartScreen ();
		startingScreenPerforatingBulletCountTextMesh.text = perforatingBulletText + "\n" + bulletsLeft [1].ToString ();
		startingScreenExplosiveBulletCountTextMesh.text = explosiveBulletText + "\n" + bulletsLeft [2].ToString ();
		startingScreenPoisonedBulletCountTextMesh.text = poisonedBulletText + "\n" + bulletsLeft [3].ToString ();
		
		buyPerforantTextMesh.text = buyBulletsText + "\n" + costOfPerforantBullets.ToString ();
		startingScreenbuyPerforantTextMesh.text = buyBulletsText + "\n" + costOfPerforantBullets.ToString ();
		buyExplosiveTextMesh.text = buyBulletsText + "\n" + costOfExplosiveBullets.ToString ();
		startingScreenbuyExplosiveTextMesh.text = buyBulletsText + "\n" + costOfExplosiveBullets.ToString ();
		buyPoisonedTextMesh.text = buyBulletsText + "\n" + costOfPoisonedBullets.ToString ();
		startingScreenbuyPoisonedTextMesh.text = buyBulletsText + "\n" + costOfPoisonedBullets.ToString ();
		
		prepareTextMesh.text = prepareText;
		congratulationsTextMesh.text = congratulationsText;
		ordeTextMesh.text = ordeText;
		completeTextMesh.text = completeText;
		killedEnemiesTextMesh.text = killedEnemiesText;
		equipmentTextMesh.text = equipmentText;
		startingScreenEquipmentTextMesh.text = equipmentText;
	}
	
	void Start(){
		sniperGun.SendMessage ("GetRemainingBullets", gameObject);
	}
	
	public void DisableGUI(){
		shootButton.BarIsShowing (false);
		zoomButton.BarIsShowing (false);
		zoomSliderButton.SetShowing (false);
		energyBar.BarIsShowing (false);
		pauseButton.BarIsShowing (false);
		ammoCouterBar.BarIsShowing (false);
		
		shootButton.GameIsPaused(true);
		zoomButton.GameIsPaused(true);
		ammoCouterBar.GameIsPaused(true);
	}
	
	public void EnableGUI(){
		shootButton.BarIsShowing (true);
		zoomButton.BarIsShowing (true);
		zoomSliderButton.SetShowing (true);
		energyBar.BarIsShowing (true);
		pauseButton.BarIsShowing (true);
		ammoCouterBar.BarIsShowing (true);
		
		shootButton.GameIsPaused(false);
		zoomButton.GameIsPaused(false);
		ammoCouterBar.GameIsPaused(false);
	}
	
	private void RemainingSniperBullets(int[] _bulletsLeft){
		sniperBulletsCount[0] = _bulletsLeft[0];
		sniperBulletsCount[1] = _bulletsLeft[1];
		sniperBulletsCount[2] = _bulletsLeft[2];
		sniperBulletsCount[3] = _bulletsLeft[3];
		
		perforatingBulletCountTextMesh.text = perforatingBulletText + "\n" + sniperBulletsCount[1].ToString();
		explosiveBulletCountTextMesh.text = explosiveBulletText + "\n" + sniperBulletsCount[2].ToString();
		poisonedBulletCountTextMesh.text = poisonedBulletText + "\n" + sniperBulletsCount[3].ToString();
		
		startingScreenPerforatingBulletCountTextMesh.text = perforatingBulletText + "\n" + sniperBulletsCount[1].ToString();
		startingScreenExplosiveBulletCountTextMesh.text = explosiveBulletText + "\n" + sniperBulletsCount[2].ToString();
		startingScreenPoisonedBulletCountTextMesh.text = poisonedBulletText + "\n" + sniperBulletsCount[3].ToString();
		
		buyPerforantTextMesh.text = buyBulletsText + "\n" + costOfPerforantBullets.ToString ();
		startingScreenbuyPerforantTextMesh.text = buyBulletsText + "\n" + costOfPerforantBullets.ToString ();
		buyExplosiveTextMesh.text = buyBulletsText + "\n" + costOfExplosiveBullets.ToString();
		startingScreenbuyExplosiveTextMesh.text = buyBulletsText + "\n" + costOfExplosiveBullets.ToString();
		buyPoisonedTextMesh.text = buyBulletsText + "\n" + costOfPoisonedBullets.ToString();
		startingScreenbuyPoisonedTextMesh.text = buyBulletsText + "\n" + costOfPoisonedBullets.ToString();
		
		perforantBulletButton.SendMessage ("CheckIfEquippedHasBullets");
		explosiveBulletButton.SendMessage ("CheckIfEquippedHasBullets");
		poisonedBulletButton.SendMessage ("CheckIfEquippedHasBullets");
	}
	
	public void ShowStartingScreen(){

		if (inGameUpperBarManager) {
			inGameUpperBarManager.ShowUpperBar (true, 2);
		} else {
			inGameUpperBarManager = GameObject.FindGameObjectWithTag ("GameController").GetComponent<InGameUpperBarManager> ();
			inGameUpperBarManager.ShowUpperBar (true, 2);
		}

		DisableGUI ();
		touchLogic.sniperCheckPointControlEnabled = true;
		sniperCheckPointCamera.enabled = true;
		totalEarnedString = totalEarningTextMesh.text;
	}
	
	public void ShowCheckPointScreen(int _actualOrde, float _timeForComplete, int _earning, int _enemyKilledCounter){

		inGameUpperBarManager.ShowUpperBar (true, 2);

		actualOrde = _actualOrde;
		timeForComplete = _timeForComplete;
		earning = _earning;
		enemyKilledCounter = _enemyKilledCounter;
		
	
		accumulatedMoney += earning;
		accumulatedKill += enemyKilledCounter;
		
		actualMissionData.missionMoney = accumulatedMoney;
		
		ordeNumberTextMesh.text = (actualOrde + 1).ToString();
		totalEarningTextMesh.text = totalEarnedString + "\n" + accumulatedMoney.ToString();
		killedCounterTextMesh.text = accumulatedKill.ToString();
		ordeTimerTextMesh.text = timeForComplete.ToString();

		sniperGun.SendMessage ("GetRemainingBullets", gameObject);

		touchLogic.sniperCheckPointControlEnabled = true;
		sniperCheckPointCamera.enabled = true;
	}
	
	public void CaluclateLastHordeVales(int _actualOrde, float _timeForComplete, int _earning, int _enemyKilledCounter){
		actualOrde = _actualOrde;
		timeForComplete = _timeForComplete;
		earning = _earning;
		enemyKilledCounter = _enemyKilledCounter;
		
		accumulatedMoney += earning;
		accumulatedKill += enemyKilledCounter;
		actualMissionData.missionMoney = accumulatedMoney;
	}
	
	public void BuyProjectiles(int _kind){
		switch(_kind){
			case 0:
				sniperGun.SendMessage ("AddPerforantBullets", gameObject);
				break;
			case 1:
				sniperGun.SendMessage ("AddExplosiveBullets", gameObject);
				break;
			case 2:
				sniperGun.SendMessage ("AddPoisonedBullets", gameObject);
				break;
		}
	}
	
	public void StartFirstOrde(){
		inGameUpperBarManager.ShowUpperBar (false, 2);
		
		touchLogic.sniperCheckPointControlEnabled = false;
		sniperCheckPointCamera.enabled = false;
		
		enemyOrdeSpawner.StartFirstOrde ();
		sniperGun.SendMessage ("RequestRemainingBullets");
		
		CheckpointObject.transform.localPosition = Vector3.zero;
		StartingObject.transform.localPosition = new Vector3(0f, 5f, 0f);
	}
	
	public void GoToNextOrde(){
		inGameUpperBarManager.ShowUpperBar (false, 2);
		donePlayerHealth.health = playerInformation.StartingHealth;
		
		touchLogic.sniperCheckPointControlEnabled = false;
		sniperCheckPointCamera.enabled = false;
		
		enemyOrdeSpawner.StartNextOrde();
		sniperGun.SendMessage ("RequestRemainingBullets");
	}
	
	public void GetMoneyAndRunAway(){
		inGameUpperBarManager.ShowUpperBar (false, 2);
		playerInformation.totalMoney += accumulatedMoney;
		
		applicationStateManager.MainMenuButtonPressed();
	}
	
	public void ShareResults(){
		Debug.Log("HAVE TO IMPLEMENT SHARE RESULTS");
	}

}
