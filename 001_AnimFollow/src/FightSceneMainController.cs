/*
 * Runs the close-combat fight flow for the player in a level scene. Update starts a frontal fight
 * when an alerted enemy comes within range, and StealthAttackToFight starts a stealth fight; both
 * go through StartFightScene. StartFightScene freezes and hides the main player and places a
 * pooled fight scene at the player's saved pose. EndFightScene brings the player back and calls
 * MatchWinner, which settles health from the round result and destroys the fight instance. The
 * shared flag playerIsFighting keeps a second fight from starting, or a fight from ending twice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FightSceneMainController : MonoBehaviour {
	
	private GameObject player_GO;
	
	private TouchLogic 					touchLogic;
	private SwipeRotation 				swipeRotation;
	private DonePlayerHealth 			donePlayerHealth;
	private HideEscapeController 		hideEscapeController;
	private PlayerVisibilityManager 	playerVisibilityManager;
	
	private PlayerDressChangementManager	playerDressChangementManager;
	private EndLevelController			endLevelController;

    private Camera mainPlayerCamera;
	
	private ActiveEnemyManager	activeEnemyManager;
	private DoneLastPlayerSighting	doneLastPlayerSighting;
	private InGameTutorialManager	inGameTutorialManager;
	
	public bool 				playerIsFighting				= false;
	public FightKind			actualFightKind;
	
	public GameObject 			actualEnemyToFight;
	public DoneEnemyHealth		actualDoneEnemyHealth;
	
	private Vector3				fightPosition;
	private Quaternion			fightRotation;
	
	/// <summary>
	/// Number of fight scene instances built ahead of time in Awake.
	/// </summary>
	private int maxFightScene = 3;
	
	public float minWaitTimeForAttackAfterDefende;
	public float maxWaitTimeForAttackAfterDefende;
	
	public float minDistanceForAllertedFight 		= 2.0f;
	
	public float minIntervalTimeForNextFight 		= 5;
	
	/// <summary>
	/// While true, Update starts no automatic fights; WaitBetweenFights sets it after a draw.
	/// </summary>
	private bool waitingForNextFight				= false;
	
	public Vector2 slowTimeCounterAttackRanges 		= new Vector2(0.3f, 0.8f);
	
	public Vector2 normalTimeCounterAttackRanges 	= new Vector2(0.15f, 0.3f);
	
	public int 	drawRoundID 						= -1;
	
	public float fightRoundMaxTime					= 15.0f;
	
	public float fightStealthRoundMaxTime			= 15.0f;
	
	/// <summary>
	/// Winner IDs passed to EndFightScene are compared against these: 0 (default) for the player, 1
	/// for the enemy, -1 (drawRoundID) for a draw.
	/// </summary>
	public int playerFigherWinnerID;
	public int enemyFigherWinnerID 					= 1;
	
	
	public float waitTimeForEndedMatch				= 4.0f;
	
	private GameObject 	instFightCamera;
	private GameObject	instFightEnemy;
	
	public bool testEndScene;



	private TakeControlOfGuardManager	takeControlOfGuardManager;	
	
	public enum FightKind {
		Frontal,
		Stealth,
		Cleaninig
	}

	public GameObject unifiedFightScene;
	private int fightSceneIndex = 0;
	public GameObject unifiedFattyFightScene;
	private int fightSceneIndexFatty = 0;

	// 풀(pool) 위치
	Vector3 poolPosition = new Vector3(255000f, -255000f, 255000f);

	int maxFattyFightScene = 1;
	
	List<GameObject> UnifiedFightScenePool = new List<GameObject>();
	List<GameObject> UnifiedFattyFightScenePool = new List<GameObject>();

	/// <summary>
	/// Fills both pools at poolPosition, far from the play area, so a fight can start without
	/// waiting on a fresh Instantiate.
	/// </summary>
	void Awake() {

		// 맨 처음 로드 화면이 아닌 데에서만 풀을 만들도록
		if(Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen") {

			for(int i=0; i<maxFightScene; i++) {
				UnifiedFightScenePool.Add(Instantiate(unifiedFightScene, poolPosition, Quaternion.identity) as GameObject);
			}

			for(int i=0; i<maxFattyFightScene; i++) {
				UnifiedFattyFightScenePool.Add(Instantiate(unifiedFattyFightScene, poolPosition, Quaternion.identity) as GameObject);
			}

		}

	}
	
	
	// Use this for initialization
	void Start () {

		player_GO					= GameObject.FindGameObjectWithTag("Player");
		touchLogic					= player_GO.GetComponent<TouchLogic>();
		swipeRotation				= player_GO.GetComponent<SwipeRotation>();
		donePlayerHealth			= player_GO.GetComponent<DonePlayerHealth>();
		hideEscapeController		= player_GO.GetComponent<HideEscapeController>();
		playerVisibilityManager		= GetComponentInChildren<PlayerVisibilityManager>();
		
		playerDressChangementManager= player_GO.GetComponent<PlayerDressChangementManager>();
		endLevelController			= GetComponent<EndLevelController>();

        mainPlayerCamera            = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
		
		doneLastPlayerSighting		= GetComponent<DoneLastPlayerSighting>();
		
		activeEnemyManager			= GetComponent<ActiveEnemyManager>();

		inGameTutorialManager		= GetComponent<InGameTutorialManager>();
		
		takeControlOfGuardManager	= player_GO.GetComponent<TakeControlOfGuardManager>();
			
	}
	
	
	// Update is called once per frame
	void Update () {

		// A frontal fight is considered only while the player is alive, visible, not already
		// fighting or cooling down, and at least one enemy is alerted.
		if(!endLevelController.playerIsDead && !endLevelController.playerFinishedLevel && donePlayerHealth.health>0 
			&& !hideEscapeController.playerIsHidden 
			&& !playerDressChangementManager.playerHasChangedDress  
			&& !takeControlOfGuardManager.playerCannotBeDiscovered
			&& !playerIsFighting 
			&& !waitingForNextFight
			&& doneLastPlayerSighting.numberOfEnemyesAllerted>0 ) {
				
			
			// The same index i is used on enemiesDistancesFromPlayer and enemiesInLevel, so both
			// lists must stay in the same order.
			for(int i=0; i<activeEnemyManager.enemiesDistancesFromPlayer.Count; i++) {
				
				if(activeEnemyManager.enemiesDistancesFromPlayer[i]<minDistanceForAllertedFight && activeEnemyManager.endLevelController.enemiesInLevel[i]!=null) {
					actualEnemyToFight			= activeEnemyManager.endLevelController.enemiesInLevel[i];
					actualDoneEnemyHealth		= actualEnemyToFight.GetComponent<DoneEnemyHealth>();
					
					// The !playerIsFighting check stops a second fight from starting for another
					// close enemy later in the same loop.
					if(actualDoneEnemyHealth.health>0 && !playerIsFighting) {
						
						
						// Saved so ReactivateMainPlayer can put the player back exactly where the
						// fight began.
						fightPosition			= player_GO.transform.position;
						fightRotation			= player_GO.transform.rotation;

						actualFightKind			= FightKind.Frontal;
						StartFightScene();
						
					}
	
				}
				
			}
			
		} else {
			
		}

	}



	public void StealthAttackToFight(GameObject _actualEnemy) {

		if(!playerIsFighting) {

			// Stealth power is spent before the health check, so it is used even when the target
			// is already dead.
			donePlayerHealth.DecreaseKillStealthPower();

			actualFightKind				= FightKind.Stealth;
			
			actualEnemyToFight			= _actualEnemy;
			actualDoneEnemyHealth		= actualEnemyToFight.GetComponent<DoneEnemyHealth>();
			
			fightPosition				= player_GO.transform.position;
			fightRotation				= player_GO.transform.rotation;
			
			if(actualDoneEnemyHealth.health>0) {
				
				StartFightScene();
				
			}

		}

	}
	
	/// <summary>
	/// Order matters: enemies and movement are stopped first, then the fight scene is placed at the
	/// saved pose, and only then is the player moved away.
	/// </summary>
	public void StartFightScene() {

		if(!playerIsFighting) {

			playerIsFighting			= true;
			
			activeEnemyManager.ManageEnemiesForFight(false);		
			
			PlayerMovementDisabled(true);
			
			// The extra 180 degrees about Y turns the fight scene to face the opposite way from
			// the player.
			FightInstantiationController(actualEnemyToFight, actualDoneEnemyHealth, fightPosition, fightRotation*Quaternion.Euler(0, 180, 0));
			
			DeactivateMainPlayer();


			if(actualFightKind == FightKind.Frontal) {
				inGameTutorialManager.ShowTutorialScreenKind(TutorialLevelScreenKind.FightScene);
			}

		}
		
	}
	
	
	
	/// <summary>
	/// Ignored unless a fight is running, so repeat calls do nothing. The player is brought back
	/// before MatchWinner destroys the fight instance.
	/// </summary>
	public void EndFightScene(int _winnerID, float _playerRemainingHealth, float _enemyRemainingHealth, float _stunWaitTime){
		if(playerIsFighting){
			
			playerIsFighting	= false;
			

			activeEnemyManager.ManageEnemiesForFight(true);
			
			ReactivateMainPlayer();
			
			PlayerMovementDisabled(false);
			
			MatchWinner(_winnerID, _playerRemainingHealth, _enemyRemainingHealth, _stunWaitTime);
			
		}
		
	}



	/// <summary>
	/// Takes the scene at fightSceneIndex and puts a fresh instance in its slot, so the pool keeps
	/// its size once the taken scene is destroyed. The index wraps around; with 3 entries, index 2
	/// goes to (2+1)%3 = 0.
	/// </summary>
	void FightInstantiationController(GameObject _actualEnemy, DoneEnemyHealth _actualDoneEnemyHealth, Vector3 _fightPosition, Quaternion _fightRotation) {

		GameObject fightScene = UnifiedFightScenePool[fightSceneIndex];
		UnifiedFightScenePool[fightSceneIndex] = Instantiate(unifiedFightScene, poolPosition, Quaternion.identity) as GameObject;
		fightSceneIndex = (fightSceneIndex + 1) % UnifiedFightScenePool.Count;
		fightScene.transform.position = _fightPosition;
		fightScene.transform.rotation = _fightRotation;
		fightScene.SetActive(true);
		instFightEnemy = fightScene;
		// Stored so MatchWinner or ForcedEndFightScene can destroy the fight camera and scene
		// later.
		instFightCamera = fightScene.GetComponent<StairDismount>().fightCamera.gameObject;
	}
	
	
	
	void MatchWinner(int _winnerID, float _playerRemainingHealth, float _enemyRemainingHealth, float _stunWaitTime) {
		
		// Damage equals current health minus the remaining health reported by the fight. For
		// example, health 80 with 55 remaining gives 25 damage, so the player ends at the fight's
		// value.
		if(_winnerID==playerFigherWinnerID) {

			actualDoneEnemyHealth.ApplyDamage(1000 );
			
			//残余体力をマズのデミジに演算する
			float playerDamageValue = donePlayerHealth.health - _playerRemainingHealth;
			donePlayerHealth.TakeDamage(playerDamageValue, null);

		}else if(_winnerID==enemyFigherWinnerID) {
			
			// 1000 damage is used as a certain kill.
			donePlayerHealth.TakeDamage(1000 , null);

		}else if(_winnerID==drawRoundID) {
			
			float playerDamageValue = donePlayerHealth.health - _playerRemainingHealth;
			donePlayerHealth.TakeDamage(playerDamageValue, null);
			
			// The cast drops the fraction. For example, 40 minus 27.6 is 12.4, so 12 damage is
			// applied.
			float enemyDamageValue = actualDoneEnemyHealth.health - _enemyRemainingHealth; 
			actualDoneEnemyHealth.ApplyDamage((int)enemyDamageValue);
			
			// Only a draw starts the cooldown, so the same enemy cannot re-engage at once.
			StartCoroutine(WaitBetweenFights());

		}

		Destroy(instFightCamera);
		Destroy(instFightEnemy);

	}
	
	IEnumerator WaitBetweenFights(){
		
		waitingForNextFight = true;
		
		yield return new WaitForSeconds(minIntervalTimeForNextFight);
		
		waitingForNextFight = false;
	}
	
	
	
	/// <summary>
	/// Both branches reset touch input, so a touch held when the fight starts or ends carries no
	/// further.
	/// </summary>
	public void PlayerMovementDisabled(bool _disabled) {
		
		if(_disabled) {
			
			player_GO.SendMessage("DisableMovementMotor");	
			
			touchLogic.ResetTouch();
			
			swipeRotation.TouchToMoveDisabled(_disabled);
			
		} else {
			
			player_GO.SendMessage("EnableMovementMotor");	
			
			touchLogic.ResetTouch();
			
			swipeRotation.TouchToMoveDisabled(_disabled);
			
		}	
		
	}
	
	
	
	
	void DeactivateMainPlayer() {

		// Sent to this object's own components to hide the normal game GUI.
		SendMessage("DisableAllGUIForFight");
        mainPlayerCamera.enabled = false;
		playerVisibilityManager.MakePlayerInvisible();
		
		// Moves the player far from the level while hidden. ReactivateMainPlayer restores the
		// saved pose.
		player_GO.transform.position = new Vector3(-5000, -5000, -5000);	
		
	}
	
	
	void ReactivateMainPlayer() {

		SendMessage("ReturnToNormalGameAfterFight");
		playerVisibilityManager.MakePlayerVisible();
        mainPlayerCamera.enabled = true;
		
		player_GO.transform.position = fightPosition;
		player_GO.transform.rotation = fightRotation;
		
	}
	
	
	
	
	/// <summary>
	/// Only destroys the fight camera and scene. playerIsFighting stays true, and the player is not
	/// moved back.
	/// </summary>
	public void ForcedEndFightScene() {
		
		if(playerIsFighting) {
			
			Destroy(instFightCamera);
			Destroy(instFightEnemy);
			
			
		}
		
	}

}
