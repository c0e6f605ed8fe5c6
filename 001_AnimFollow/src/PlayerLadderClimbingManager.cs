/*
 * Ladder trigger volume that, depending on climbTriggerMode, either starts a ladder climb once the
 * player has kept moving inside it for detectActionWaitTime or ends the climb as soon as the
 * player enters. The player counts when the collider is tagged Player or is the object named
 * PlayerHeadForEnemies. Start looks up the Player-tagged object, which must exist by then.
 */
using UnityEngine;

public class PlayerLadderClimbingManager : MonoBehaviour {

  public enum ClimbTriggerMode {StartingClimbing, FinishingClimbing};

  /********************
    PRIVATE VARIABLES
  *********************/
  private SwipeRotation swipeRotation;
	private Transform playerTransform;
  /********************
    PUBLIC VARIABLES
  *********************/

  // Mode for manage this trigger
  public ClimbTriggerMode climbTriggerMode = ClimbTriggerMode.StartingClimbing;

	// Point where the player must be set
	public Transform climbingPoint;


	private float detectActionTimer;

	public float detectActionWaitTime = 0.5f;
	private float minMovementForTriggerActions = 0.3f;


  // Use this for initialization
	void Start()
	{
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		swipeRotation = GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>();
	}

	void OnTriggerStay (Collider _col) {
		if(_col.gameObject.name == "PlayerHeadForEnemies" || _col.CompareTag("Player")) {
			// Climbs only start from the Normal action state, so a player already climbing does
			// not retrigger.
			if(swipeRotation.playerActionStatus == SwipeRotation.PlayerActionStatus.Normal) {

				if(climbTriggerMode == ClimbTriggerMode.StartingClimbing && swipeRotation.GetAniamtorReference().GetFloat("Speed") > minMovementForTriggerActions) {
					detectActionTimer += Time.deltaTime;
					// Example: with the 0.5 default at 60 frames per second, about 31 frames of
					// movement above 0.3 inside the trigger are needed.
					if(detectActionTimer > detectActionWaitTime) {
						detectActionTimer = 0.0f;
						Debug.Log("START CLIMB");
						swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.ClimbingLadder, null);
			    	// Realocar el player en la escalera
						playerTransform.position = climbingPoint.position;
						playerTransform.rotation = climbingPoint.rotation;
					}
				}
			}
		}
	}

	void OnTriggerEnter(Collider _col) {
		if(_col.gameObject.name == "PlayerHeadForEnemies" || _col.CompareTag("Player")) {
			if(climbTriggerMode == ClimbTriggerMode.FinishingClimbing) {
				Debug.Log("FINISH CLIMB");
				// Returns the player to Normal and passes climbingPoint to SwipeRotation as the
				// end point.
				swipeRotation.SetActualPlayerAction(SwipeRotation.PlayerActionStatus.Normal, climbingPoint);
			}
		}
	}

	void OnTriggerExit (Collider _col) {
		if(_col.gameObject.name == "PlayerHeadForEnemies" || _col.CompareTag("Player")) {
			// Leaving the volume discards any partial waiting time.
			detectActionTimer = 0.0f;
		}
	}
}
