/*
 * In Awake, renames a climbable object to the collider name that PlayerFloorController defines for
 * its kind, if the current name contains one. The names are checked in a fixed order and the first
 * match wins. Names that match none are left unchanged. A Player-tagged object with
 * PlayerFloorController must exist by Awake.
 */
using UnityEngine;

public class ClimbWallInformation : MonoBehaviour {

	public Transform climbStartPoint; 
	public Transform climbEndPoint; 
	private PlayerFloorController playerFloorController;
	
	
	void Awake(){
		playerFloorController = GameObject.FindWithTag("Player").GetComponent<PlayerFloorController>();
		string actualColliderName = this.gameObject.name;
		if(actualColliderName.Contains(playerFloorController.ColliderName_Climb2m))
			this.gameObject.name = playerFloorController.ColliderName_Climb2m;
		else if(actualColliderName.Contains(playerFloorController.ColliderName_ClimbObstacle1m))
			this.gameObject.name = playerFloorController.ColliderName_ClimbObstacle1m;
		else if(actualColliderName.Contains(playerFloorController.ColliderName_StepUpOnObstacle))
			this.gameObject.name = playerFloorController.ColliderName_StepUpOnObstacle;
		else if(actualColliderName.Contains(playerFloorController.ColliderName_VaultObstacle))
			this.gameObject.name = playerFloorController.ColliderName_VaultObstacle;
	}

}
