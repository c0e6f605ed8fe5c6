/*
 * Stores one public flag saying whether the player holds a key.
 */
using UnityEngine;

public class DonePlayerInventory : MonoBehaviour 
{
	public bool hasKey;

}
