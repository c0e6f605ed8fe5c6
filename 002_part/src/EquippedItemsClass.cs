/*
 * Serializable record of an item id, an in-use flag and an icon.
 */
using UnityEngine;
using System;

[Serializable]
public class EquippedItemsClass {
	public int id = 0;
	public bool isUsed = false;
	public Texture iconTexture;
}
