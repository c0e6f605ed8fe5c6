using UnityEngine;

/// <summary>
/// Gives scripts on persistent objects the name of the loaded level; kept up to date on every
/// level load.
/// </summary>
public class LoadedLevelNameExposer : MonoBehaviour
{
	[HideInInspector]public string currentLoadedLevelName;

	void Awake()
	{
		currentLoadedLevelName = Application.loadedLevelName;
	}

	void OnLevelWasLoaded(int _level)
	{
		currentLoadedLevelName = Application.loadedLevelName;
	}
}
