/*
 * Serializable record for one equipment slot: ID, name, a bool flag, two textures, and a rect plus
 * its four float parts.
 */
using UnityEngine;

[System.Serializable]
public class ItemEquipmentSlotClass : object
{
	public int  ID;
	public string  name;
	public bool  isUsed;
	public Texture  iconTexture;
	public Texture  iconTextureFree;
	public Rect  equipSlotRect;
	public float equipSlotRectX;
	public float equipSlotRectY;
	public float equipSlotRectWidth;
	public float equipSlotRectHeight;
}
