/*
 * Holds an array of inventory content IDs and has no other behavior.
 */
using System;
using UnityEngine;

[Serializable()]
public class WeaponInventoryContentSaveState : MonoBehaviour
{

	
	public int[] InventoryContentID;
	

	

	public	virtual void  Main (){}
}
