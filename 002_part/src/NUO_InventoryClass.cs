/*
 * Two Unity components, each holding one public serialized array of its own item type.
 */
using UnityEngine;
using System;

[Serializable]
public class NUO_Inventory : MonoBehaviour {
	
	public NUO_ItemClass[] NUO_items;
	
	public void RemoveNUO_Item() {
	}
}

[Serializable]
public class NUSO_Inventory : MonoBehaviour {
	
	public NUSO_ItemClass[] NUSO_items;
	
	public void RemoveNUSO_Item() {
	}
}
