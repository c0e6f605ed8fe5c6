/*
 * Records whether the house generator attached a room at this point.
 */
using UnityEngine;

public class MadnessGeneratorProperty : MonoBehaviour {
	
	public bool hasGeneratedRoom;
	
	public void HasGenerated(bool _generated)
	{
		hasGeneratedRoom = _generated;
	}
}
