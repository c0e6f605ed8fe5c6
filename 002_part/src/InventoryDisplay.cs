using UnityEngine;

/// <summary>
/// The inventory window of the equipment page ("MenuEquipmentPage"): UpdatedList is the list of
/// held items it shows, refreshed by UpdateInventory(). In MainScreen, when the weapon equipment
/// is shown, touching an item equips it (not during the shop tutorial).
/// </summary>
[AddComponentMenu("Inventory/Inventory Display")]
public class InventoryDisplay : MonoBehaviour
{
	public Transform[] UpdatedList = new Transform[0];
	public GUISkin invSkin;
	// Layout in the 960x640 design space
	public Vector2 listStartPosition = new Vector2(560, 140);
	public Vector2 itemIconSize = new Vector2(60, 60);
	public int itemsPerRow = 5;
	public float originalWidth = 960;
	public float originalHeight = 640;

	private Inventory associatedInventory;
	private Character character;
	private bool displayInventory;
	private bool tutorialDone;
	private Vector3 scale;

	void Awake()
	{
		associatedInventory = GetComponent<Inventory>();
		character = GetComponent<Character>();
	}

	public void UpdateInventory()
	{
		UpdatedList = associatedInventory.Contents;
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
		displayInventory = _show;
	}

	void OnGUI()
	{
		if (Application.loadedLevelName != "MainScreen" || !displayInventory)
			return;

		GUI.skin = invSkin;
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

		for (int i = 0; i < UpdatedList.Length; i++)
		{
			Item item = UpdatedList[i].GetComponent<Item>();
			Rect itemRect = new Rect(listStartPosition.x + (i % itemsPerRow) * itemIconSize.x, listStartPosition.y + (i / itemsPerRow) * itemIconSize.y, itemIconSize.x, itemIconSize.y);
			if (GUI.Button(itemRect, item.itemIcon, "InventoryItem") && tutorialDone)
			{
				character.UseItem(item, 0, true);
			}
			if (item.stackable)
			{
				GUI.Label(itemRect, item.stack.ToString(), "InventoryItemStack");
			}
		}
	}
}
