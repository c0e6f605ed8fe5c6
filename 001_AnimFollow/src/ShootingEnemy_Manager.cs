using UnityEngine;
using SWS;

/// <summary>
/// Runs a cover-shooter section on the GameController. StartShootingEnemies takes the activation
/// trigger extracted from the objective: the enemies and the paths under it are paired by order,
/// the guards are put away and the game switches to shooting mode until every enemy is dead.
/// Also holds the timing shared by all shooting enemies.
/// </summary>
public class ShootingEnemy_Manager : MonoBehaviour {

	public int minHitTimesToReact = 2;
	public int maxHitTimesToReact = 5;

	// x is the minimum, y the maximum of each random range.
	public Vector2 reactionTimeAfterOutOfCOver = new Vector2(0.5f, 1.0f);
	public Vector2 stayInCoverWaitTimeRange = new Vector2(2.0f, 4.0f);
	public Vector2 stayOutOfCoverFireTimeRange = new Vector2(1.5f, 3.0f);

	private LevelLogicManager levelLogicManager;
	private EndLevelController endLevelController;
	private ActiveEnemyManager activeEnemyManager;
	private ShootingEnemy_PlayerController shootingEnemy_PlayerController;

	void Awake () {
		levelLogicManager = GetComponent<LevelLogicManager>();
		endLevelController = GetComponent<EndLevelController>();
		activeEnemyManager = GetComponent<ActiveEnemyManager>();
		shootingEnemy_PlayerController = GetComponent<ShootingEnemy_PlayerController>();
	}

	public void StartShootingEnemies (GameObject _activationTrigger) {
		ShootingEnemy_AI[] shootingEnemies = _activationTrigger.GetComponentsInChildren<ShootingEnemy_AI>(true);
		PathManager[] destinationPaths = _activationTrigger.GetComponentsInChildren<PathManager>(true);

		levelLogicManager.SetGameLogicMode(LevelLogicManager.GameLogicMode.ShootingEnemies);

		// The stealth guards are hidden while the section runs.
		activeEnemyManager.ManageEnemiesForShooting(false);

		CinematicShow cinematicShow = _activationTrigger.GetComponent<CinematicShow>();
		if(cinematicShow){
			cinematicShow.StartCinematicFromShootingEnemyActivationTrigger();
		}

		shootingEnemy_PlayerController.StartShootingMode(_activationTrigger.GetComponentsInChildren<PlayerCoverObject>(true), _activationTrigger.transform);

		for(int i = 0; i < shootingEnemies.Length; i++){
			shootingEnemies[i].gameObject.SetActive(true);
			endLevelController.AddShootingEnemyForLevelEnd(shootingEnemies[i].gameObject);
			// With fewer paths than enemies the paths are reused in order.
			shootingEnemies[i].EnemyInitialization(destinationPaths[i % destinationPaths.Length]);
		}
	}

	public void ShootingEnemyKilled (GameObject _shootingEnemy) {
		endLevelController.RemoveShootingEnemyForLevelEnd(_shootingEnemy);

		// The section's living enemies are the ones still listed for the level end.
		if(endLevelController.shootingEnemiesInLevel.Count == 0){
			EndShootingEnemies();
		}
	}

	void EndShootingEnemies () {
		shootingEnemy_PlayerController.EndShootingMode();

		levelLogicManager.SetGameLogicMode(LevelLogicManager.GameLogicMode.Stealth);

		activeEnemyManager.ManageEnemiesForShooting(true);
	}
}
