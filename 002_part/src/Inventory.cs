using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's weapon inventory on the object tagged "MenuEquipmentPage". Held items are kept as
/// inactive children of itemHolderObject; the weapon ids of everything picked up are written to
/// EquipmentInventoryContentSaveState.InventoryContentID for the save.
/// </summary>
[AddComponentMenu("Inventory/Inventory")]
public class Inventory : MonoBehaviour
{
	public Transform[] Contents = new Transform[0];
	public int MaxContent = 12;
	public Transform itemHolderObject;

	private InventoryDisplay inventoryDisplay;
	private EquipmentInventoryContentSaveState inventoryContentForSave;

	void Awake()
	{
		itemHolderObject = transform;
		inventoryDisplay = GetComponent<InventoryDisplay>();
		inventoryContentForSave = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent<EquipmentInventoryContentSaveState>();
	}

	/// <summary>
	/// A newly picked item: it goes into the inventory and its weapon id into the saved list.
	/// </summary>
	public void AddItem(Transform item, int id)
	{
		AddItem(item);
		List<int> contentID = new List<int>(inventoryContentForSave.InventoryContentID);
		contentID.Add(id);
		inventoryContentForSave.InventoryContentID = contentID.ToArray();
	}

	/// <summary>
	/// Puts an item back into the inventory without touching the saved list (e.g. when it is
	/// unequipped).
	/// </summary>
	public void AddItem(Transform item)
	{
		List<Transform> newContents = new List<Transform>(Contents);
		newContents.Add(item);
		Contents = newContents.ToArray();
	}

	/// <summary>
	/// Takes an item out of the inventory (e.g. when it is equipped), keeping its saved id.
	/// </summary>
	public void RemoveItem(Transform item)
	{
		List<Transform> newContents = new List<Transform>(Contents);
		newContents.Remove(item);
		Contents = newContents.ToArray();
	}

	/// <summary>
	/// Message sent (upwards) from the equipment page when a weapon is lost: one entry of that
	/// id leaves the saved list.
	/// </summary>
	public void RemoveItemContentID(int id)
	{
		List<int> contentID = new List<int>(inventoryContentForSave.InventoryContentID);
		contentID.Remove(id);
		inventoryContentForSave.InventoryContentID = contentID.ToArray();
	}

	/// <summary>
	/// Message from the fight and stealth-kill code, which has already lowered the knife count of
	/// CharacterEquipmentCheck: one knife leaves the knife stack and the saved count. The last
	/// one removes the knife item.
	/// </summary>
	public void OneKnifeUsed()
	{
		Item item = FindItem(0);
		if (item == null)
		{
			return;
		}

		item.stack--;
		inventoryContentForSave.knivesNumber--;
		if (item.stack <= 0)
		{
			RemoveItem(item.transform);
			RemoveItemContentID(0);
			Destroy(item.gameObject);
		}
		inventoryDisplay.UpdateInventory();
	}

	/// <summary>
	/// The first held item with this weapon id; null when there is none.
	/// </summary>
	public Item FindItem(int weaponID)
	{
		for (int i = 0; i < Contents.Length; i++)
		{
			Item item = Contents[i].GetComponent<Item>();
			if (item.ID_Weapon == weaponID)
			{
				return item;
			}
		}
		return null;
	}
}
