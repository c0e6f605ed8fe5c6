/*
 * Holds two strength values and a booster flag, with no logic.
 */
using UnityEngine;

[System.Serializable]
public class StrengthController : MonoBehaviour {
	public float strengthFromLocomotion;
	public float strengthFromPlayerHealth;
	
	public bool strengthBoosterActive;
	
	public void Main () {}
}
