/*
 * Serializable record of one mission: its id, scene, display text in two languages, money reward,
 * and done and available flags.
 */
using UnityEngine;

[System.Serializable]
public class MissionInformationClass{
	public int id;
	public string sceneName;
	public string descriptionDisplay;
	public string descriptionDisplayITA;
	public string descriptionDisplayENG;
	public int moneyReward;
	public bool isDone;
	public bool isAvailable;
}
