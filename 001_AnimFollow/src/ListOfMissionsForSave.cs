/*
 * Serializable records for saved mission progress. MissionClass keeps one mission's scene,
 * rewards, best times, gold skull and reward flags, lock state and secret flag.
 * ListOfMissionsForSave holds the array of those records together with per-mode and per-chapter
 * last-selected indices and the ow best times.
 */
using UnityEngine;

[System.Serializable]
public class MissionClass {
	
	public string sceneName;
	
	public bool isSniperMission;
	
	public int moneyForStoryMode;
	
	/// <summary>
	/// HideInInspector keeps these fields serialized but out of the Unity Inspector.
	/// </summary>
	[HideInInspector()]
	public int moneyForHiddenMode;
	[HideInInspector()]
	public int moneyForKillMode;
	[HideInInspector()]
	public float secondsForCompleteHiddenMode;
	[HideInInspector()]
	public float secondsForCompleteKillMode;

	
	/// <summary>
	/// Best times start at zero, so a zero value has to be read as no time recorded.
	/// </summary>
	public float storyBestTime = 0.0f;
	[HideInInspector()]
	public float hiddenBestTime = 0.0f;
	[HideInInspector()]
	public float killBestTime = 0.0f;
		
	public bool isLocked = true;
	
	public bool storyGoldSkullTaken = false;
	[HideInInspector()]
	public bool hiddenGoldSkullTaken = false;
	[HideInInspector()]
	public bool killGoldSkullTaken = false;
	
	public bool storyRewardTaken_Kill = false;
	public bool storyRewardTaken_Hidden = false;
	
	public bool secretFounded = false;
	
	public bool isPlayingNow = false;	
}


public class ListOfMissionsForSave : MonoBehaviour {
	
	public MissionClass[] missionList = new MissionClass[1];
	public int totalMissionNumber;
	
	public float[] owMissionsBestTime = new float[0]; 
	public int owLastMissionSelected;
	
	public int chapter1LastMissionSelected;
	public int chapter2LastMissionSelected;
	public int chapter3LastMissionSelected;
	public int chapter4LastMissionSelected;
}
