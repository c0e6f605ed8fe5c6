using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the hordes ("orde") of a sniper level, on the object "OrdeEnemySpawner". Each horde wakes
/// its horde object (WorldInteractionCotroller) with the enemies under it and plays its intro and
/// action scenes; when its mission is done the checkpoint screen shows the result, and after the
/// last horde the level is finished. Killing an enemy marked DontKillThisEnemy loses the level.
/// </summary>
public class EnemyOrdeSpawner : MonoBehaviour {

	public OrdeClass[] ordeList = new OrdeClass[0];

	[HideInInspector] public int actualOrde;

	private bool ordeIsRunning;
	private float ordeTimer;
	private int enemiesToKill;
	private int killedTargets;
	private List<GameObject> enemiesInThisOrde = new List<GameObject>();

	private EnemyOrdeChackpointScreenManager enemyOrdeChackpointScreenManager;
	private LevelLogicManager levelLogicManager;
	private EndLevelController endLevelController;
	private WorldInteractionCotroller worldInteractionCotroller;

	void Start () {
		GameObject gameController = GameObject.FindGameObjectWithTag("GameController");
		levelLogicManager = gameController.GetComponent<LevelLogicManager>();
		endLevelController = gameController.GetComponent<EndLevelController>();
		worldInteractionCotroller = gameController.GetComponent<WorldInteractionCotroller>();

		// The checkpoint screen manager hands itself to TouchLogic in its Awake.
		enemyOrdeChackpointScreenManager = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>().enemyOrdeChackpointScreenManager_ABS;

		enemyOrdeChackpointScreenManager.ShowStartingScreen();
	}

	void Update () {
		if(ordeIsRunning){
			ordeTimer += Time.deltaTime;
		}
	}

	public void StartFirstOrde () {
		actualOrde = 0;
		StartOrde();
	}

	public void StartNextOrde () {
		actualOrde += 1;
		StartOrde();
	}

	void StartOrde () {
		OrdeClass orde = ordeList[actualOrde];

		enemyOrdeChackpointScreenManager.EnableGUI();

		worldInteractionCotroller.ActivateInteractiveObject(actualOrde);
		enemiesInThisOrde = worldInteractionCotroller.GetEnemiesForThisHorde();

		orde.enemyDiedCounter = 0;
		orde.targetCount = 0;
		enemiesToKill = 0;
		killedTargets = 0;

		for(int i = 0; i < enemiesInThisOrde.Count; i++){
			SNIPER_EnemyTargetKind targetKind = enemiesInThisOrde[i].GetComponent<SniperEnemy_AI>().targetKind;

			if(targetKind != SNIPER_EnemyTargetKind.DontKillThisEnemy){
				enemiesToKill += 1;
			}
			if(targetKind == SNIPER_EnemyTargetKind.KillThisEnemy){
				orde.targetCount += 1;
			}

			// The end-level deactivation list takes guards only (it initialises their DoneEnemyAI);
			// a plain sniper enemy is only counted.
			if(enemiesInThisOrde[i].GetComponent<DoneEnemyAI>()){
				levelLogicManager.UpdateTotalNumberOfEnemiesForSniperLevel(enemiesInThisOrde[i]);
			}else{
				levelLogicManager.UpdateTotalNumberOfEnemiesInLevel();
			}
		}

		ordeTimer = 0f;
		ordeIsRunning = true;

		StartCoroutine(PlayOrdeScenes(orde));
	}

	/// <summary>
	/// Each scene object is shown after its wait time, the intro scenes first.
	/// </summary>
	IEnumerator PlayOrdeScenes (OrdeClass _orde) {
		for(int i = 0; i < _orde.introActionSceneList.Length; i++){
			yield return new WaitForSeconds(_orde.introActionSceneWaitTime[i]);
			_orde.introActionSceneList[i].SetActive(true);
		}

		for(int i = 0; i < _orde.actionSceneList.Length; i++){
			yield return new WaitForSeconds(_orde.actionSceneWaitTime[i]);
			_orde.actionSceneList[i].SetActive(true);
		}
	}

	/// <summary>
	/// The player's shot alerts the enemies of the running horde.
	/// </summary>
	public void SniperShoot () {
		if(!ordeIsRunning){
			return;
		}

		for(int i = 0; i < enemiesInThisOrde.Count; i++){
			enemiesInThisOrde[i].GetComponent<SniperEnemy_AI>().EnemyAlerted();
		}
	}

	/// <summary>
	/// _enemyTargetInfo is the killed enemy's SNIPER_EnemyTargetKind as a number.
	/// </summary>
	public void OneEnemyKilled (int _enemyTargetInfo) {
		if(!ordeIsRunning){
			return;
		}

		OrdeClass orde = ordeList[actualOrde];
		orde.enemyDiedCounter += 1;

		if(_enemyTargetInfo == (int)SNIPER_EnemyTargetKind.DontKillThisEnemy){
			ordeIsRunning = false;
			levelLogicManager.PlayerHasLosed();
			return;
		}

		if(_enemyTargetInfo == (int)SNIPER_EnemyTargetKind.KillThisEnemy){
			killedTargets += 1;
		}

		bool ordeCompleted;
		if(orde.missionKind == SNIPER_MissionKind.KillTargets){
			ordeCompleted = killedTargets >= orde.targetCount;
		}else{
			ordeCompleted = orde.enemyDiedCounter >= enemiesToKill;
		}

		if(ordeCompleted){
			OrdeCompleted(orde);
		}
	}

	void OrdeCompleted (OrdeClass _orde) {
		ordeIsRunning = false;
		StopAllCoroutines();

		endLevelController.sniperHordeCompleted[actualOrde] = true;
		endLevelController.SetSniperHordeCompleted(actualOrde);

		int timeForComplete = Mathf.RoundToInt(ordeTimer);

		if(actualOrde < ordeList.Length - 1){
			enemyOrdeChackpointScreenManager.DisableGUI();
			enemyOrdeChackpointScreenManager.ShowCheckPointScreen(actualOrde, timeForComplete, _orde.earning, _orde.enemyDiedCounter);
		}else{
			enemyOrdeChackpointScreenManager.CaluclateLastHordeVales(actualOrde, timeForComplete, _orde.earning, _orde.enemyDiedCounter);
			endLevelController.playerFinishedLevel = true;
		}
	}

	/// <summary>
	/// Sent by SniperSpawnerController on this object once the player is dead.
	/// </summary>
	void DisableSpawner () {
		ordeIsRunning = false;
		StopAllCoroutines();
	}
}
