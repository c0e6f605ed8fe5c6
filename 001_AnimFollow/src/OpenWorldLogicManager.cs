using UnityEngine;

/// <summary>
/// Open-world logic on the object "OpenWorldLogicManager"; LevelLogicManager stops its enemy
/// generation when the level ends.
/// </summary>
public class OpenWorldLogicManager : MonoBehaviour
{
	private bool enemiesGenerationEnabled = true;

	public void DisableEnemiesGeneration()
	{
		enemiesGenerationEnabled = false;
	}
}
