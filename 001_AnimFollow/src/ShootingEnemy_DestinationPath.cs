/*
 * Holds the DestinationPathInfo that ShootingEnemy_AI reads from a path at initialization.
 */
using UnityEngine;

public class ShootingEnemy_DestinationPath : MonoBehaviour {
	public DestinationPathInfo destinationPathInfo;
}
