using UnityEngine;

/// <summary>
/// One entry of a shop bar (GUITouchScroll.STORE_itemList). The index in the list is the item or
/// weapon ID. For items, level is the player level needed to build it; for weapons it is the
/// weapon's own level, and the levelDriven arrays hold the values of each level.
/// </summary>
[System.Serializable]
public class PurchasableItem_Class
{
	public string name;
	public Texture2D icon;
	public Texture2D iconMissingParts;
	public int level;
	public int cost;
	public int[] levelDrivenCost = new int[0];
	/// <summary>
	/// Diamonds that finish a build at once; a running build costs its share of the remaining time.
	/// </summary>
	public int diamondsCost;
	public float buildWaitTimeSecondsFloat;
	public float[] levelDrivenWaitTimeSecondFloat = new float[0];
	public string buildWaitTimeString;
	public string[] levelDrivenWaitTimeSecondString = new string[0];
	public int meleeResistance;
	public int[] levelDrivenMeleeResistance = new int[0];
	public int partsNedeedForBuild;
}
