/*
 * Keeps a saved copy of per-item counts and equipped slots next to the live UO_Inventory and
 * UO_InventoryDisplay found on the object tagged MenuInventory. Start must run first so that those
 * objects and the StartButton are found. LoadItemObject pushes the saved state into the live
 * objects and then notifies StartButton. The add and subtract methods change the saved count and
 * the live count for the same index together, so the two stay equal.
 */
using System;
using UnityEngine;

[Serializable()]
public class ItemInventoryContentSaveState : MonoBehaviour
{
	public int[] ItemNumbers;
 	public UO_Inventory itemInventory;
	public	UO_InventoryDisplay UO_InventoryDisplay;
	public EquippedItemsClass[] equippedItemsSaveList;
	private	GameObject startButton_GO;

	public  virtual void  Start (){
		
		itemInventory = (UO_Inventory)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(UO_Inventory));
		
		this.UO_InventoryDisplay = (UO_InventoryDisplay)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(UO_InventoryDisplay));
		
		startButton_GO = GameObject.Find("StartButton");
	}



	public  virtual void  LoadItemObject (){
		
		
		// Copies by position, so ItemNumbers needs at least as many entries as UO_items.
		for (int i = 0; i < itemInventory.UO_items.Length ; i++)
		{
			itemInventory.UO_items[i].numberOfItem = ItemNumbers[i];
			
		}
		
		for (int i = 0; i < equippedItemsSaveList.Length ; i ++)
		{
			this.UO_InventoryDisplay.itemEquipSlotList[i].ID = equippedItemsSaveList[i].id;
			this.UO_InventoryDisplay.itemEquipSlotList[i].isUsed = equippedItemsSaveList[i].isUsed;
			this.UO_InventoryDisplay.itemEquipSlotList[i].iconTexture = equippedItemsSaveList[i].iconTexture;
			
		}
		// Sent only after both copies have finished.
		startButton_GO.SendMessage("ItemLoadCompleted");
	}


	public	virtual void  SubtractAChip ( int id   ){
		
		// There is no lower bound, so a count of 0 becomes -1.
		this.ItemNumbers[id] = this.ItemNumbers[id]-1;
		this.itemInventory.UO_items[id].numberOfItem = itemInventory.UO_items[id].numberOfItem-1;
	}



	public	virtual void  SubtractAnItem ( int id   ){
		
		this.ItemNumbers[id] = this.ItemNumbers[id]-1;
		this.itemInventory.UO_items[id].numberOfItem = itemInventory.UO_items[id].numberOfItem-1;
	}





	public	virtual void  SetEquippedItemSaveList ( int _slot , int _id , bool _isUsed , UnityEngine.Texture _iconTexture   ){
		
		this.equippedItemsSaveList[_slot].id = _id;
		this.equippedItemsSaveList[_slot].isUsed  = _isUsed;
		this.equippedItemsSaveList[_slot].iconTexture  =  _iconTexture;
	}



	public	virtual void  AddOneItem ( int _ID   ){
		
		this.ItemNumbers[_ID] = this.ItemNumbers[_ID]+1;
		this.itemInventory.UO_items[_ID].numberOfItem = itemInventory.UO_items[_ID].numberOfItem+1;
	}

	public	virtual void  Main (){}
}
