/*
 * Tracks the player's health, mental health and strength, copies them into three EnergyBar values
 * every frame and applies any active purchased boosters each frame. TakeDamage lowers health, and
 * at zero PlayerDying asks BackToLifeScreenManager for the revive screen (or goes straight to
 * NotReanimated in tutorial levels), disables control, spawns a ragdoll and starts the death
 * cinematic. Reanimate undoes this: it restores starting values, plays the revive animation and
 * cinematic, and grants ten seconds of godMode. NotReanimated only sets a flag; Update then runs
 * PlayerDead and LevelReset each frame until resetAfterDeathTime has passed and EndLevelController
 * is marked dead. SetStartingPlayerVariables and SetLevelLogicManager must be called before any
 * damage, because the screen manager, level logic, audio and arrow helper references are assigned
 * only there.
 */
using UnityEngine;
using System.Collections;

public class DonePlayerHealth : MonoBehaviour
{	
	public float health = 100f;	// The player's health.
	public float mentalHealth = 100f;
	public float strength = 100f;
	/// <summary>
	/// Last strength value taken from strengthController. Update compares strengthFromLocomotion
	/// against it to detect changes made by the controller.
	/// </summary>
	public float OLD_strength = 100f;
	/// <summary>
	/// Seconds LevelReset waits after NotReanimated before marking the player dead.
	/// </summary>
	public float resetAfterDeathTime = 2f;
	/// <summary>
	/// Blocks TakeDamage and the Decrease methods and pauses strength syncing in Update. Reanimate
	/// turns it on for backToLifeGodModeWaitTime seconds.
	/// </summary>
	public bool godMode = false;

	private float backToLifeGodModeWaitTime = 10f;


	public AudioClip deathClip;
	private Transform _transform;
	private Animator anim;
	private DonePlayerMovement playerMovement;
	private DoneHashIDs hash;
	private ScreenFadeInOut sceneFadeInOut;
	private DoneLastPlayerSighting lastPlayerSighting;
	/// <summary>
	/// Accumulates seconds in LevelReset; it returns to 0 when that wait ends and on Reanimate.
	/// </summary>
	private float timer;
	/// <summary>
	/// Set by PlayerDying and cleared by ResetPlayerValuesToStarting. It gates damage, the Increase
	/// methods and the health booster.
	/// </summary>
	public bool playerDead;

	private PlayerInformation playerInformation;
	private EnergyBar energyBar;
	private EnergyBar mentalHealthBar;
	private EnergyBar strengthBar;
	private GameObject buttonLocomotionMode;
	public BoosterSaveState boosterSaveState;
	/// <summary>
	/// Added once per frame, without Time.deltaTime, so the gain per second depends on frame rate.
	/// </summary>
	public float boosterIncreasement;
	public bool moneyBoosterIsActive = false;

	private GameObject playerRagdoll;
	private GameObject playerRagdollInstantiated;
	public PlayerVisibilityManager playerVisibilityManager_ABS;
	private GameObject playerCamera;
	public EndLevelController endLevelController_ABS;
	private LevelLogicManager levelLogicManager_ABS;
	private SpokenAudioController spokenAudioController_ABS;
	private OnScreenArrowPositionHelper onScreenArrowPositionHelper_ABS;
	private HealthBloodOnSceen healthBloodOnSceen;
	public GameObject gameController_ABS;
	public ShaderManager shaderManager_ABS;
	public PlayerEnemySight_Optim playerEnemySight_Optim_ABS;
	private TouchLogic touchLogic;
	private SwipeRotation swipeRotation;
	public StrengthController strengthController;
	public bool TEST_ReanimatePlayer = false;
	public GameObject cinematicCameraEndSource;
	public GameObject cinematicCameraBackToLifeSource;
	/// <summary>
	/// Shared by the death, revive and StartCinematicEnd paths, so each destroys or replaces the
	/// previous cinematic.
	/// </summary>
	private GameObject cinematicCameraEndInstantiated;
	public GameObject backToLifeEffectsSource;
	private GameObject backToLifeEffectsInstantiated;
	/// <summary>
	/// Set by NotReanimated; while true, Update drives PlayerDead and LevelReset every frame.
	/// </summary>
	private bool levelResetWorking = false;
	private FreeMovementMotor freeMovementMotor;
	private BackToLifeScreenManager backToLifeScreenManager;
	private AnimationControllerAndSync animationControllerAndSync;




	/// <summary>
	/// Requires objects named BarEnergy, BarMentalHealth, BarStrength and PlayerCameraOffset and a
	/// GameController-tagged object. Stats start from PlayerInformation's starting values.
	/// </summary>
	void Awake ()
	{
		_transform = transform;

		anim = GetComponent<Animator> ();

		gameController_ABS = GameObject.FindGameObjectWithTag("GameController");

		touchLogic = GetComponent<TouchLogic>();
		swipeRotation = GetComponent<SwipeRotation>();
		freeMovementMotor = GetComponent<FreeMovementMotor>();
		animationControllerAndSync = GetComponent<AnimationControllerAndSync>();
		hash = gameController_ABS.GetComponent<DoneHashIDs>();
		lastPlayerSighting = gameController_ABS.GetComponent<DoneLastPlayerSighting>();
		playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();

		energyBar = GameObject.Find("BarEnergy").GetComponent<EnergyBar>();
		mentalHealthBar = GameObject.Find("BarMentalHealth").GetComponent<EnergyBar>();	
		strengthBar = GameObject.Find("BarStrength").GetComponent<EnergyBar>();

		health = playerInformation.StartingHealth;
		energyBar.valueCurrent = (int)health;
		mentalHealth = playerInformation.StartingMentalHealth;
		mentalHealthBar.valueCurrent = (int)mentalHealth;
		strength = playerInformation.StartingStrength;
		strengthBar.valueCurrent = (int)strength;
		OLD_strength = strength;

		// Seeds both controller strength fields with the same value so the first Update sees no
		// change.
		strengthController.strengthFromLocomotion = strength;
		strengthController.strengthFromPlayerHealth = strength;

		buttonLocomotionMode = GameObject.Find("ButtonLocomotionMode");

		playerRagdoll = Resources.Load("Ragdoll/Daniel_Rigged_Ragdoll") as GameObject;

		playerCamera = GameObject.FindGameObjectWithTag("MainCamera");

		healthBloodOnSceen = GameObject.Find("PlayerCameraOffset").GetComponent<HealthBloodOnSceen>();
	}


	void Update(){

		// Player dead action (keep dying even if the player is "destroyed")
		if (levelResetWorking){
			// Runs every frame while the reset is pending, even after the player has been hidden.
			PlayerDead();
			LevelReset();
		}

		// The int cast truncates, so a health of 99.7 shows as 99.
		energyBar.valueCurrent = (int)health;
		mentalHealthBar.valueCurrent = (int)mentalHealth;
		strengthBar.valueCurrent = (int)strength;

		// if player is using strength by locomation, update strength
		if (!godMode
		    && strengthController.strengthFromLocomotion != OLD_strength){
			// Adopts strength spent through locomotion. For example, OLD_strength 80 and a
			// controller value of 75 set strength, OLD_strength and strengthFromPlayerHealth to
			// 75.
			OLD_strength = strength = strengthController.strengthFromLocomotion;
			strengthController.strengthFromPlayerHealth = strength;
		}


		// booster menagement
		if (Application.loadedLevelName != "TitleScreen"
		    && Application.loadedLevelName != "MainScreen"){
			// Applies boosters only outside the two named menu scenes. Ids up to 1 set the money
			// flag, ids 2–3 add health, 4–5 add strength and 6–7 add mental health; any other id
			// clears the money and strength booster flags. List order matters: a later id of 8 or
			// more clears a money flag set earlier in the same frame.
			for (int i=0; i<boosterSaveState.PurchasedBoosterList.Length; i++){
				
				if (boosterSaveState.PurchasedBoosterList[i].isUsedNow){
					
					// money
					if (boosterSaveState.PurchasedBoosterList[i].id <= 1){
						// Only the final branch below sets this back to false.
						moneyBoosterIsActive = true;
					}

					// player Health
					else if (boosterSaveState.PurchasedBoosterList[i].id > 1
					         && boosterSaveState.PurchasedBoosterList[i].id < 4){
						if (!playerDead
						    && health < 100){
					
							// The check happens before adding, so health can end slightly above
							// 100. For example, 99.5 plus 1 gives 100.5.
							health += boosterIncreasement;
						}
					}

					// player Strength
					else if (boosterSaveState.PurchasedBoosterList[i].id > 3
					         && boosterSaveState.PurchasedBoosterList[i].id < 6){
						// Strength gains are pushed to both controller fields so Update's
						// comparison stays in step.
						strengthController.strengthBoosterActive = true;
						if (strength < 100){
							
							strength += boosterIncreasement;
							strengthController.strengthFromLocomotion = strength;
							strengthController.strengthFromPlayerHealth = strength;
						}
					}
					
					// player Mnetal Health
					else if (boosterSaveState.PurchasedBoosterList[i].id > 5
					         && boosterSaveState.PurchasedBoosterList[i].id < 8){
						if (mentalHealth < 100){
							
							mentalHealth += boosterIncreasement;
						}
					}

					// revive/time/all levels
					else{
						moneyBoosterIsActive = false;
						strengthController.strengthBoosterActive = false;
					}
				}
			}
		}
	}




	/// <summary>
	/// Replaces the GameController found in Awake and fetches the revive screen manager; this must
	/// run before PlayerDying, which calls that manager.
	/// </summary>
	public void SetStartingPlayerVariables(GameObject _gameController_GO){
		
		gameController_ABS = _gameController_GO;
		
		backToLifeScreenManager = gameController_ABS.GetComponent<BackToLifeScreenManager>();
	}


	/// <summary>
	/// Revives in place: it cancels aim mode and speed, resets stats, starts god mode, removes the
	/// ragdoll and death cinematic, then re-enables movement, enemy sight and the end-level state.
	/// </summary>
	public void Reanimate(){

		animationControllerAndSync.ForceExitFromAimModeCallingButton();
		animationControllerAndSync.ForcePlayerSpeedToZero();



		StartCoroutine(BackToLifeAnimation());



		// This clears playerDead before god mode starts, so item pickups work again at once but
		// damage stays blocked for the god mode window.
		ResetPlayerValuesToStarting();
		StartCoroutine(BackToLifeGodModeManager());

		gameController_ABS.GetComponent<CinematicCameraManager>().StopCinematicNowForReanimate();
		playerVisibilityManager_ABS.MakePlayerVisible();
		gameController_ABS.SendMessage("CheckAndSetButtons");
		Destroy(playerRagdollInstantiated);
		Destroy(cinematicCameraEndInstantiated);

		// Reuses the death cinematic field, so a later StartCinematicEnd destroys this revive
		// cinematic.
		cinematicCameraEndInstantiated = Instantiate(cinematicCameraBackToLifeSource, 
		                                             _transform.position,
		                                             swipeRotation.playerCamera.rotation) as GameObject;
		cinematicCameraEndInstantiated.GetComponent<CinematicShow>().StartCinematic();

		backToLifeEffectsInstantiated = Instantiate(backToLifeEffectsSource, _transform.position, _transform.rotation) as GameObject;
		// Revive effects remove themselves after 10 seconds.
		Destroy(backToLifeEffectsInstantiated, 10f);

		freeMovementMotor.EnableMovementMotor();
		endLevelController_ABS.PlayerIsReanimated();
		shaderManager_ABS.RestoreSphereColliderRadiusForReanimation();

		playerEnemySight_Optim_ABS.enableEnemySight = true;
		endLevelController_ABS.playerIsDead = false;	// the player is alive again
		// Clears any time counted toward a level reset, so a later death waits the full
		// resetAfterDeathTime.
		timer = 0f;

		// if the level is a ShootingEnemies
		if (levelLogicManager_ABS.GetGameLogicMode() == LevelLogicManager.GameLogicMode.ShootingEnemies){
			// Only ShootingEnemies levels get this extra revive handling.
			gameController_ABS.GetComponent<ShootingEnemy_PlayerController>().ManageBackToLife();
		}
	}


	/// <summary>
	/// Only sets the flag; the wait and the death mark happen in Update and LevelReset.
	/// </summary>
	public void NotReanimated(){
		
		levelResetWorking = true;
	}

	
	private IEnumerator BackToLifeAnimation(){
		// The flag is held for half a second and then cleared, so the animator sees it only
		// briefly.
		anim.SetBool("BackToLife_1", true);
		yield return new WaitForSeconds(0.5f);
		anim.SetBool("BackToLife_1", false);
	}

	public void StartCinematicEnd(){

		if (cinematicCameraEndInstantiated)
			Destroy(cinematicCameraEndInstantiated);

		cinematicCameraEndInstantiated = Instantiate(cinematicCameraEndSource, 
	                                             _transform.position,
	                                             swipeRotation.playerCamera.rotation) as GameObject;
	}



	/// <summary>
	/// In non-tutorial levels ShowBackToLifeScreen decides what happens next: sniper and open-world
	/// levels go on to NotReanimated after one second, others show the revive screen. Tutorial
	/// levels skip straight to NotReanimated.
	/// </summary>
	void PlayerDying ()
	{
		// if the level is NOT a tutorial level
		if (!levelLogicManager_ABS.tutorialLevel){
			backToLifeScreenManager.ShowBackToLifeScreen(true);
		}
		// the tutorial level does not allow BackToLife
		else{
			NotReanimated();
		}

		// Set after the screen request, and it makes later TakeDamage calls only clear the blood
		// effect.
		playerDead = true;

		// touch swipe action
		touchLogic.ResetTouch();
		freeMovementMotor.DisableMovementMotor();
		
		playerVisibilityManager_ABS.HidePlayerMeshes(true);
		swipeRotation.TouchToMoveDisabled(true);
		animationControllerAndSync.StopMovingGuard();

		if (levelLogicManager_ABS.isSniperLevel){

			GameObject playerModel = GameObject.Find("Daniel_Rigged_Sniper");

			// Sniper levels use a separate ragdoll placed at the named model, then hide that
			// model. The pose is still copied from this object's hierarchy.
			playerRagdollInstantiated = Instantiate(
				Resources.Load("Ragdoll/Daniel_Rigged_Ragdoll_Sniper") as GameObject, playerModel.transform.position, playerModel.transform.rotation) as GameObject;
			
			SNIPER_CopyTransformsRecurse(_transform, playerRagdollInstantiated);

			playerModel.SetActive(false);

			SniperButtonListener sniperButtonListener = GameObject.Find("SniperPlayer").GetComponent<SniperButtonListener>();

			if (sniperButtonListener.indexCamera == 1)
				sniperButtonListener.Zoom();
		}
		else{
			// add the player ragdoll to the scene
			playerRagdollInstantiated = Instantiate(playerRagdoll, _transform.position, _transform.rotation) as GameObject;
			// Copies the current bone pose so the ragdoll starts in the player's posture.
			CopyTransformsRecurse(_transform, playerRagdollInstantiated);
			
			// start dying cinematic
			cinematicCameraEndInstantiated = Instantiate(cinematicCameraEndSource, 
			                                             _transform.position, 
			                                             swipeRotation.playerCamera.rotation) as GameObject;
			cinematicCameraEndInstantiated.GetComponent<CinematicShow>().StartPlayerDeadCinematic();
		}
		
		// if player dying in a battleRoyale set the empty character renderer to false
		if (levelLogicManager_ABS.openWorldLevel
		    && levelLogicManager_ABS.touchPlayerMeshRenderer)
			levelLogicManager_ABS.touchPlayerMeshRenderer.enabled = false;

		gameController_ABS.SendMessage("DisableAllGUI");	// GameController

		// Zeroes the default radius in both components; Reanimate restores it through
		// RestoreSphereColliderRadiusForReanimation.
		shaderManager_ABS.defaultSphereColliderRadius = 0f;
		playerEnemySight_Optim_ABS.defaultSphereColliderRadius_FromShaderManager = 0f;
		playerEnemySight_Optim_ABS.waitTimeForResetDefaultSphereCollider = 1f;

		playerEnemySight_Optim_ABS.enableEnemySight = false;
		shaderManager_ABS.ResetSphereColliderRadius();

		if (!playerEnemySight_Optim_ABS.isSniperLevel){
			// Iterates by enemiesInLevel.Count but indexes enemiesAI, so enemiesAI needs at least
			// as many entries.
			for (int i=0; i<endLevelController_ABS.enemiesInLevel.Count; i++){
				endLevelController_ABS.enemiesAI[i].enemySeePlayer = false;
			}
		}
		
		AudioSource.PlayClipAtPoint(deathClip, _transform.position);
		
		PlayerDead();
	}




	/// <summary>
	/// Sets the shared last-sighting position to its reset value; it runs once in PlayerDying and
	/// then every frame while levelResetWorking is set.
	/// </summary>
	void PlayerDead ()
	{
		lastPlayerSighting.position = lastPlayerSighting.resetPosition;
	}



	/// <summary>
	/// Counts only while EndLevelController has not yet marked the player dead. With the default 2
	/// seconds it finishes after about 120 frames at 60 fps. If playerIsDead is already true, the
	/// timer does not advance and levelResetWorking stays set.
	/// </summary>
	void LevelReset ()
	{
		// if player is not dead
		if (!endLevelController_ABS.playerIsDead){
			timer += Time.deltaTime;

			// if timer exceeds the wait time, the player is marked as dead
			if (timer >= resetAfterDeathTime){
				levelResetWorking = false;
				endLevelController_ABS.playerIsDead = true;
				timer = 0;
			}
		}
	}



	public void TakeDamage (float amount, Transform _damageFromTransform = null)
	{
		if (_damageFromTransform != null){
			// Records where the hit came from even in god mode; a null source skips this.
			onScreenArrowPositionHelper_ABS.AddDamageInflictor(_damageFromTransform.position);
		}

		// if it is not godmode
		if (!godMode){
			
			// if the player is not still dead
			if (!playerDead){
				
				// Health can go below zero here, and playerDead then stops PlayerDying from
				// running twice.
				health -= amount;
				
				spokenAudioController_ABS.PlayerDamaged();
				
				healthBloodOnSceen.PlayerHitted(health);	// red dot on screen
				
				// if health has fallen below zero
				if(health <= 0f){
					PlayerDying ();
				}
			}
			else{
				healthBloodOnSceen.ResetBloodOnScreen();
			}
		}
	}



	/// <summary>
	/// The check happens before subtracting, so strength can go negative. For example, 3 minus 5
	/// gives -2.
	/// </summary>
	public void DecreaseStrength (float amount)
	{
		// if it is not godmode
		if (!godMode){

			if (strength > 0){
				strength -= amount;
			}
		}
	}




	public void DecreaseMentalHealth (float amount)
	{
		// if it is not godmode
		if (!godMode){
			
			// Can overshoot below zero once; the next call then clamps it back to 0.
			if (mentalHealth > 0){
				mentalHealth -= amount;
			}
			else
				mentalHealth = 0;
		}
	}


	/// <summary>
	/// Uses the same mentalHealth field, always subtracting 1.
	/// </summary>
	public void DecreaseKillStealthPower ()
	{
		// if it is not godmode
		if (!godMode){
			
			if (mentalHealth > 0){
				mentalHealth -= 1;
			}
			else
				mentalHealth = 0;
		}
	}




	/// <summary>
	/// Stealth kills are available whenever mentalHealth is above 0.
	/// </summary>
	public bool IsKillStealthPowerAvailable()
	{
		if (mentalHealth > 0){
			return true;
		}
		else
			return false;
	}



	public void IncreaseHealth (float amount)
	{	
		if (!playerDead){
		
			spokenAudioController_ABS.PlayerUseItem();
			
			health += amount;
			
			// mantain health variable between health bounds
			if (health > 100f){
				health = 100f;
			}
		}
	}




	public void IncreaseStrength (float amount)
	{	
		if (!playerDead){
			strength += amount;
			
			// mantain strength variable between strength bounds
			if (strength > 100f){
				strength = 100f;
			}

			// Keeps both controller strength fields equal to the new value.
			strengthController.strengthFromLocomotion = strength;
			strengthController.strengthFromPlayerHealth = strength;
		}
	}




	public void IncreaseMentalHealth (float amount)
	{	
		if (!playerDead){
			
			spokenAudioController_ABS.PlayerUseItem();
			
			mentalHealth += amount;
			
			// mantain mental health variable between mental health bounds
			if (mentalHealth > 100){
				mentalHealth = 100f;
			}
		}
	}



	/// <summary>
	/// Shares mentalHealth with IncreaseMentalHealth but caps at 5. For example, 80 plus 1 becomes
	/// 81 and is then cut to 5.
	/// </summary>
	public void IncreaseKillStealthPower (float amount)
	{	
		if (!playerDead){
			
			spokenAudioController_ABS.PlayerUseItem();
			
			mentalHealth += amount;
			
			// mantain kill stealth power between its bounds
			if (mentalHealth > 5){
				mentalHealth = 5;
			}
		}
	}



	/// <summary>
	/// Starts with god mode on and turns it off after backToLifeGodModeWaitTime (10 seconds). A
	/// second revive within that window starts another coroutine, and the earlier one will still
	/// turn god mode off at its own end.
	/// </summary>
	private IEnumerator BackToLifeGodModeManager(){

		EnableGodMode(true);
		yield return new WaitForSeconds(backToLifeGodModeWaitTime);
		EnableGodMode(false);
	}




	public void EnableGodMode(bool _enabled){
		godMode = _enabled;
	}




	/// <summary>
	/// Restores all three stats and their bars from PlayerInformation, tells the locomotion button
	/// the new strength if it exists, and clears playerDead.
	/// </summary>
	public void ResetPlayerValuesToStarting()
	{
		health = playerInformation.StartingHealth;
		energyBar.valueCurrent = (int)health;
		mentalHealth = playerInformation.StartingMentalHealth;
		mentalHealthBar.valueCurrent = (int)mentalHealth;
		strength = playerInformation.StartingStrength;
		strengthBar.valueCurrent = (int)strength;
		OLD_strength = strength;

		if (buttonLocomotionMode)
			buttonLocomotionMode.SendMessage("SetActualStrength", strength);

		strengthController.strengthFromLocomotion = strength;
		strengthController.strengthFromPlayerHealth = strength;
		playerDead = false;
	}




	// setup references
	public void SetLevelLogicManager(LevelLogicManager _levelLogicManager){
		// Also fetches the audio controller from the same object and the arrow helper from the
		// GameController tag; TakeDamage and the Increase methods use these.
		levelLogicManager_ABS = _levelLogicManager;
		spokenAudioController_ABS = _levelLogicManager.GetComponent<SpokenAudioController>();
		onScreenArrowPositionHelper_ABS = GameObject.FindGameObjectWithTag("GameController").GetComponent<OnScreenArrowPositionHelper>();
	}




	// COPY PLAYER RAGDOLL ***************************
	void CopyTransformsRecurse(Transform src, GameObject dst)
	{
		// Matches each ragdoll child by name against the source's direct children only. Unmatched
		// children keep their prefab pose.
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		dst.transform.localScale = src.localScale;
		
		foreach(Transform child in dst.transform)
		{
			var curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse (curSrc, child.gameObject);
			}
		}
	}



	/// <summary>
	/// The root gets position and rotation but not scale; children go through
	/// CopyTransformsRecurse, which does copy scale.
	/// </summary>
	void SNIPER_CopyTransformsRecurse(Transform src, GameObject dst)
	{
		dst.transform.position = src.position;
		dst.transform.rotation = src.rotation;
		
		foreach(Transform child in dst.transform)
		{
			var curSrc = src.Find(child.name);
			if (curSrc)
			{
				CopyTransformsRecurse (curSrc, child.gameObject);
			}
		}
	}
}
