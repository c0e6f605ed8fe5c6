/*
 * On Awake, reads missionToLoad from the ActualMissionData on the object tagged "Player" and loads
 * that scene additively. The coroutine loads it too, then calls ExitFromPause after the frame
 * ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdditiveLoadLevel : MonoBehaviour {

	private ActualMissionData actualMissionData;

	void Awake () {
		
		actualMissionData = GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>();

		Application.LoadLevelAdditive(actualMissionData.missionToLoad);
		
		
	}

	
	private IEnumerator LoadLevelCoroutine()
	{
		Application.LoadLevelAdditive(actualMissionData.missionToLoad);
		yield return new WaitForEndOfFrame();
		ExitFromPause();
	}
	
	public void ExitFromPause ()
	{


	}
	
}
