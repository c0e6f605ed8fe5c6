/*
 * Data for one UO_Inventory slot: UO_Item matches pickups by ID, and ItemInventoryContentSaveState
 * mirrors numberOfItem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class UO_ItemClass {
	
	
	public UO_Tipology itemTipology;
	
	public int ID;
	
	public Texture2D icon;
	
	public string name;
	
	public string nameITA;
	
	public string nameENG;
	
	public string description;
	
	public string descriptionITA;
	
	public string descriptionENG;
	
	public int numberOfObjectNeededForConstruction;
	
	public List<ItemTipology> objectNeeded;
	
	public int numberOfItem;
	
	public int maxNumber;
	
	public UO_Level level;
	
	public bool isSelected;
	
	public bool isUsable;
	
	public bool isCreable;
	
	public bool isPotentiable;
	
	/// <summary>
	/// objectNeeded starts as an empty list rather than null.
	/// </summary>
	public UO_ItemClass (){ objectNeeded = new List<ItemTipology>();}
	
}
