/*
 * Serializable data holders for level-menu state: per-level flags, current mission index and
 * mission list, plus the selected world, per-world selected level and world list.
 */
using UnityEngine;

[System.Serializable]
public class LevelMenuClass {
	
	public bool isAvailable;
	
	public bool isLocked = false;
	public bool isSelected = false;
	public bool isCompleted = false;
	public bool hasNewMission = false;
	
	public int actualMission = 0;


	public MissionInformationClass[] missionsList = new MissionInformationClass[10];
}


[System.Serializable]
public class LevelsSaveState : MonoBehaviour {
	
	public int WorldSelectedId;
	public int worldsAvailableNumber;
	public int[] LevelSelectedId = new int[10];
	public WorldMenuClass[] worldsList = new WorldMenuClass[4];
	
}
