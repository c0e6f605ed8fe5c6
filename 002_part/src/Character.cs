using UnityEngine;

/// <summary>
/// The equipment slots of the player on the equipment page ("MenuEquipmentPage"): ArmorSlot[0]
/// holds the fire weapon (ids 1-2), ArmorSlot[1] the melee weapon (ids 3-6) and ArmorSlot[2] the
/// distraction (id 7). Equipping moves an item out of the Inventory and back; the equipped ids are
/// written to EquipmentInventoryContentSaveState and CharacterEquipmentCheck.
/// </summary>
[AddComponentMenu("Inventory/Character")]
public class Character : MonoBehaviour
{
	public Item[] ArmorSlot = new Item[3];
	public GUISkin invSkin;
	// Slot buttons in the 960x640 design space, one per ArmorSlot
	public Rect[] slotRects = new Rect[] { new Rect(380, 140, 80, 80), new Rect(380, 230, 80, 80), new Rect(380, 320, 80, 80) };
	public Texture slotIconFree;
	public float originalWidth = 960;
	public float originalHeight = 640;

	private Inventory playersinv;
	private InventoryDisplay inventoryDisplay;
	private CharacterEquipmentCheck characterEquipmentCheck;
	private EquipmentInventoryContentSaveState inventoryContentForSave;
	private bool displayCharacter;
	private bool tutorialDone;
	private Vector3 scale;

	void Awake()
	{
		playersinv = GetComponent<Inventory>();
		inventoryDisplay = GetComponent<InventoryDisplay>();
		characterEquipmentCheck = GetComponent<CharacterEquipmentCheck>();
		inventoryContentForSave = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent<EquipmentInventoryContentSaveState>();
	}

	/// <summary>
	/// Equips item in slot, or with autoEquip in the slot of its kind. An item already in that
	/// slot goes back to the inventory.
	/// </summary>
	public void UseItem(Item item, int slot, bool autoEquip)
	{
		if (autoEquip)
			slot = SlotOfWeapon(item.ID_Weapon);

		if (ArmorSlot[slot] != null)
			playersinv.AddItem(ArmorSlot[slot].transform);

		playersinv.RemoveItem(item.transform);
		ArmorSlot[slot] = item;
		EquippedWeaponsChanged();
	}

	public void UnequipItem(int slot)
	{
		playersinv.AddItem(ArmorSlot[slot].transform);
		ArmorSlot[slot] = null;
		EquippedWeaponsChanged();
	}

	public void SetTutorialDone(bool _done)
	{
		tutorialDone = _done;
	}

	/// <summary>
	/// Message from MainScreen and EquipmentManager that opens or closes the weapon equipment.
	/// </summary>
	public void ShowWeaponEquipment(bool _show)
	{
		displayCharacter = _show;
	}

	/// <summary>
	/// Message from MainScreen: answers SetEquippedWeaponsID with the fire, melee and distraction
	/// ids (0 = empty slot).
	/// </summary>
	public void GetEquippedWeaponsID(GameObject caller)
	{
		caller.SendMessage("SetEquippedWeaponsID", GetEquippedIDs());
	}

	/// <summary>
	/// Message from EquipmentManager: answers with the inventory contents first, then the
	/// equipped ids.
	/// </summary>
	public void RetrieveInventoryContents(GameObject caller)
	{
		caller.SendMessage("SetActualInventoryContents", playersinv.Contents);
		caller.SendMessage("SetActualEquippedWeaponsId", GetEquippedIDs());
	}

	/// <summary>
	/// Message from MainScreen before a mission starts: with no fire weapon equipped, the 9mm gun
	/// is equipped, taken from the inventory or else picked up from its scene object.
	/// </summary>
	public void AutoEquipGunIfNoFireWeaponEquipped()
	{
		if (ArmorSlot[0] != null)
			return;

		Item gun = playersinv.FindItem(1);
		if (gun == null)
		{
			Item gunSource = GameObject.Find("PFB_Weapon_Gun9mm").GetComponent<Item>();
			gunSource.canGet = true;
			gunSource.equipFromSaveGame = true;
			gunSource.PickUpItem();
			gun = playersinv.FindItem(1);
		}
		UseItem(gun, 0, true);
	}

	/// <summary>
	/// Message from ShopTutorialManager: every equipped weapon is removed from the player.
	/// </summary>
	public void DeleteAllEquippedWeapons()
	{
		for (int i = 0; i < ArmorSlot.Length; i++)
		{
			if (ArmorSlot[i] != null)
			{
				RemoveEquippedWeapon(i);
			}
		}
	}

	/// <summary>
	/// Message (upwards) when the equipped melee weapon breaks. The sender then removes its saved
	/// id with RemoveItemContentID and clears the melee id of CharacterEquipmentCheck itself.
	/// </summary>
	public void RemoveMeleeWeapon()
	{
		Destroy(ArmorSlot[1].gameObject);
		ArmorSlot[1] = null;
		SaveEquippedIDs();
	}

	/// <summary>
	/// Message when an explosive distraction is thrown: the equipped distraction item is told
	/// whether it was the last one.
	/// </summary>
	public void ExplodingDistractionUsed()
	{
		ArmorSlot[2].ExplodingDistractionThrowed(ArmorSlot[2].stack <= 1);
	}

	/// <summary>
	/// Message sent right after ExplodingDistractionUsed: one distraction leaves the stack and
	/// the save; the last one empties the slot and the count of CharacterEquipmentCheck (the
	/// sender lowers that count only while some are left).
	/// </summary>
	public void OneDistractionUsed(int id)
	{
		ArmorSlot[2].stack--;
		inventoryContentForSave.distraction7Number--;
		if (ArmorSlot[2].stack <= 0)
		{
			ArmorSlot[2] = null;
			characterEquipmentCheck.distraction7NumberInInventory = 0;
			playersinv.RemoveItemContentID(id);
			SaveEquippedIDs();
		}
	}

	void OnGUI()
	{
		if (Application.loadedLevelName != "MainScreen" || !displayCharacter)
			return;

		GUI.skin = invSkin;
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		for (int i = 0; i < ArmorSlot.Length; i++)
		{
			Texture icon = ArmorSlot[i] != null ? ArmorSlot[i].itemIcon : slotIconFree;
			// During the shop tutorial the equipped weapons stay as they are.
			if (GUI.Button(slotRects[i], icon, "EquipmentSlot") && tutorialDone && ArmorSlot[i] != null)
			{
				UnequipItem(i);
			}
		}
	}

	void RemoveEquippedWeapon(int slot)
	{
		playersinv.RemoveItemContentID(ArmorSlot[slot].ID_Weapon);
		Destroy(ArmorSlot[slot].gameObject);
		ArmorSlot[slot] = null;
		EquippedWeaponsChanged();
	}

	int SlotOfWeapon(int weaponID)
	{
		if (weaponID <= 2)
			return 0;
		if (weaponID <= 6)
			return 1;
		return 2;
	}

	int[] GetEquippedIDs()
	{
		int[] equippedIDs = new int[ArmorSlot.Length];
		for (int i = 0; i < ArmorSlot.Length; i++)
		{
			equippedIDs[i] = ArmorSlot[i] != null ? ArmorSlot[i].ID_Weapon : 0;
		}
		return equippedIDs;
	}

	/// <summary>
	/// Writes the equipped ids to the save state and to CharacterEquipmentCheck; SaveEquippedIDs
	/// writes the save state only and refreshes the inventory list.
	/// </summary>
	void EquippedWeaponsChanged()
	{
		int[] equippedIDs = SaveEquippedIDs();
		characterEquipmentCheck.fireWeaponIDWeaponEquipped = equippedIDs[0];
		characterEquipmentCheck.meleeIDWeaponEquipped = equippedIDs[1];
		characterEquipmentCheck.distractionIDWeaponEquipped = equippedIDs[2];
	}

	int[] SaveEquippedIDs()
	{
		int[] equippedIDs = GetEquippedIDs();
		inventoryContentForSave.equippedFireWeaponID = equippedIDs[0];
		inventoryContentForSave.equippedMeleeID = equippedIDs[1];
		inventoryContentForSave.equippedDistractionID = equippedIDs[2];
		inventoryDisplay.UpdateInventory();
		return equippedIDs;
	}
}
