using UnityEngine;
using System.Collections;

/// <summary>
/// Open-world logic on the object "OpenWorldLogicManager": generates a guard at a random spawn
/// point every generationWaitTime seconds, up to maxGeneratedEnemies, until the level ends
/// (DisableEnemiesGeneration). Each guard is handed to EndLevelController like the guards of an
/// objective.
/// </summary>
public class OpenWorldLogicManager : MonoBehaviour
{
	public GameObject enemyPrefab;
	public Transform[] enemySpawnPoints = new Transform[0];
	public float generationWaitTime = 20f;
	public int maxGeneratedEnemies = 5;

	private bool enemiesGenerationEnabled = true;
	private int generatedEnemies;

	IEnumerator Start()
	{
		EndLevelController endLevelController = GameObject.FindGameObjectWithTag("GameController").GetComponent<EndLevelController>();

		while (enemiesGenerationEnabled && generatedEnemies < maxGeneratedEnemies)
		{
			yield return new WaitForSeconds(generationWaitTime);
			if (enemiesGenerationEnabled && enemyPrefab && enemySpawnPoints.Length > 0)
			{
				Transform spawnPoint = enemySpawnPoints[Random.Range(0, enemySpawnPoints.Length)];
				GameObject enemy = Instantiate(enemyPrefab, spawnPoint.position, spawnPoint.rotation) as GameObject;
				generatedEnemies += 1;
				endLevelController.AddEnemyForEndLevelDeactivation(enemy.GetComponentInChildren<DoneEnemyAI>().gameObject);
			}
		}
	}

	public void DisableEnemiesGeneration()
	{
		enemiesGenerationEnabled = false;
	}
}
