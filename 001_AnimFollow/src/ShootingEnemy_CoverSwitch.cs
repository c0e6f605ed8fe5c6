/*
 * Detects a double tap. A second SwitchCover call within 0.2 s of the first calls the player
 * controller's SwitchCover; otherwise the count resets.
 */
using UnityEngine;
using System.Collections;

public class ShootingEnemy_CoverSwitch : MonoBehaviour {
	public ShootingEnemy_PlayerController shootingEnemy_PlayerController;
	
	private int tapCount = 0;

	// Use this for initialization
	void Start () {
		shootingEnemy_PlayerController = GameObject.FindGameObjectWithTag("GameController").GetComponent<ShootingEnemy_PlayerController>();
	}

	public void SwitchCover() {
		tapCount ++;
		
		if(tapCount > 1) {
			tapCount = 0;
			shootingEnemy_PlayerController.SwitchCover();
		} else {
			// Each first tap starts its own reset timer, which clears the count 0.2 s later.
			StartCoroutine(ResetTapCount());
		}
	}

	IEnumerator ResetTapCount() {
		yield return new WaitForSeconds(0.2f);
		tapCount = 0;
	}
}
