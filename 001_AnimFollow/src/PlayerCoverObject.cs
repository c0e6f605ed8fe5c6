/*
 * Marks an object as cover; isCoverForStand, true by default, flags standing cover.
 */
using UnityEngine;

public class PlayerCoverObject : MonoBehaviour {
	
	public bool isCoverForStand = true;
}
