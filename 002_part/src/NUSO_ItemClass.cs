/*
 * Data for one NUSO_Inventory slot: its type, icon, count, cap and two names.
 */
using System;
using UnityEngine;

[Serializable()]
public class NUSO_ItemClass {
	
	public NUSO_Tipology itemTipology;
	public Texture2D icon;
	public int numberOfItem;
	public int maxNumber;
	public string nameITA;
	public string nameENG;
	
	public NUSO_ItemClass (){}
	
}
