/*
 * Holds UO_items, which the inventory display reads to draw, select and equip items.
 */
using UnityEngine;
using System;

[Serializable]
public class UO_Inventory : MonoBehaviour {
	
	public UO_ItemClass[] UO_items;
}
