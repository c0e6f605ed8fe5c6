using UnityEngine;

/// <summary>
/// Open-world logic on the object "OpenWorldLogicManager"; LevelLogicManager stops its enemy
/// generation when the level ends.
/// </summary>
public class OpenWorldLogicManager : MonoBehaviour
{
	// No enemy generation runs on this object, so there is nothing to stop.
	public void DisableEnemiesGeneration()
	{
	}
}
