using UnityEngine;

/// <summary>
/// Open-world move-here control ("OW_TouchDestination"): a tap on it sends the touch-controlled
/// player there.
/// </summary>
public class OW_TouchDestination : MonoBehaviour
{
	/// <summary>
	/// Sent by TouchLogic; the touch player is found at the tap because LevelLogicManager spawns it
	/// after the level starts.
	/// </summary>
	void SetDestination()
	{
		GameObject.Find("Daniel_Rigged_TouchControlled").GetComponent<NavMeshAgent>().SetDestination(transform.position);
	}
}
