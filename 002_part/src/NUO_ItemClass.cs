/*
 * Data for one NUO_Inventory slot: its type, icon, a count capped by maxNumber, a selection flag
 * and texts.
 */
using System;
using UnityEngine;

[Serializable()]
public class NUO_ItemClass {
	
	public ItemTipology itemTipology;
	public ItemTipologyITA itemTipologyITA; 
	public Texture2D icon;
	public bool isSelected;
	public int numberOfItem;
	public int maxNumber;
	public string description;
	public string descriptionITA;
	public string descriptionENG;
	
	public NUO_ItemClass (){}
	
}
