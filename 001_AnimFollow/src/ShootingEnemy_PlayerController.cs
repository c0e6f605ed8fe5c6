using UnityEngine;

/// <summary>
/// Player side of a cover-shooter section, on the GameController: the player stands at one of the
/// section's cover points facing the section, and the arrow buttons move it to the next one.
/// </summary>
public class ShootingEnemy_PlayerController : MonoBehaviour {

	private Transform playerTransform;
	private SwipeRotation swipeRotation;

	private ArrowSwitchCoverButton switchCoverLeftButton;
	private ArrowSwitchCoverButton switchCoverRightButton;

	private PlayerCoverObject[] playerCoverList = new PlayerCoverObject[0];
	private Transform lookAtTransform;
	private int actualCover;

	void Start () {
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		swipeRotation = playerTransform.GetComponent<SwipeRotation>();
	}

	public void StartShootingMode (PlayerCoverObject[] _playerCoverList, Transform _lookAtTransform) {
		switchCoverLeftButton = GameObject.Find("ShootingEnemy_SwitchCover_Left").GetComponent<ArrowSwitchCoverButton>();
		switchCoverRightButton = GameObject.Find("ShootingEnemy_SwitchCover_Right").GetComponent<ArrowSwitchCoverButton>();
		switchCoverLeftButton.SetCurrentShootingReference(this);
		switchCoverRightButton.SetCurrentShootingReference(this);

		playerCoverList = _playerCoverList;
		lookAtTransform = _lookAtTransform;
		actualCover = 0;

		MovePlayerToActualCover();
	}

	public void EndShootingMode () {
		switchCoverLeftButton.DisableButton();
		switchCoverRightButton.DisableButton();
	}

	/// <summary>
	/// Both arrows call this: the player goes to the next cover, and after the last one back to
	/// the first.
	/// </summary>
	public void SwitchCover () {
		actualCover = (actualCover + 1) % playerCoverList.Length;

		MovePlayerToActualCover();
	}

	/// <summary>
	/// After a revive the player is put back at the cover it died at.
	/// </summary>
	public void ManageBackToLife () {
		MovePlayerToActualCover();
	}

	void MovePlayerToActualCover () {
		playerTransform.position = playerCoverList[actualCover].transform.position;
		swipeRotation.ForceStartingYawToLookAt(lookAtTransform);

		// The first cover is the left one: from there only the right arrow is shown, from any
		// other only the left one.
		if(actualCover == 0){
			switchCoverLeftButton.DisableButton();
			switchCoverRightButton.EnableButton();
		}else{
			switchCoverLeftButton.EnableButton();
			switchCoverRightButton.DisableButton();
		}

		// A single cover leaves nothing to switch to.
		if(playerCoverList.Length < 2){
			switchCoverLeftButton.DisableButton();
			switchCoverRightButton.DisableButton();
		}
	}
}
