/*
 * A pickup for UO_Inventory that matches slots by item ID and has no distance check. Each pickup
 * raises the slot's live count and the saved count in ItemInventoryContentSaveState.
 * PickCreatedObject also asks the GameController to play an audio cue. OpenMenu and CloseMenu
 * notifications switch canPick off and on.
 */
using System;
using UnityEngine;

[Serializable()]
public class UO_Item : MonoBehaviour
{
	
	public UO_ItemClass item;
	
	public UO_Inventory UO_Inventory;
	
	
	
	public ItemInventoryContentSaveState itemInventorySaveNumbers;
	
	
	public bool canPick;
	
	public GameObject playerTransform;
	
	private GameObject gameController;
	
	public UO_Item (){
		
		canPick = true;
		
	}
	
	
	public  virtual void  Start (){
		
		NotificationCenter.DefaultCenter().AddObserver(this,"OpenMenu");
		NotificationCenter.DefaultCenter().AddObserver(this,"CloseMenu");
		gameController = GameObject.FindGameObjectWithTag("GameController");
		playerTransform = GameObject.FindGameObjectWithTag("Player");
		this.UO_Inventory = (UO_Inventory)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(UO_Inventory));
		itemInventorySaveNumbers = (ItemInventoryContentSaveState)GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent(typeof(ItemInventoryContentSaveState));
	}
	
	public  virtual void  PickCreatedObject (){
		
		if(canPick == true){
			PickUpItem();
			// The audio message is sent whenever canPick is set, whether or not a matching slot
			// was found.
			gameController.SendMessage("PlayInGameAudio",4);
		}
		
	}
	
	public  virtual void  OnTouchBegan3D (){
		
		if(canPick)
			PickUpItem();
		
	}
	
	public	virtual void  PickUpItem (){
		
		
		for(int i = 0 ; i < this.UO_Inventory.UO_items.Length ; i++){	
			if(item.ID == this.UO_Inventory.UO_items[i].ID){		
				
				this.UO_Inventory.UO_items[i].numberOfItem = this.UO_Inventory.UO_items[i].numberOfItem + 1;
				
				// The saved array is indexed by the item's ID, while the live slot is indexed by
				// its position i.
				itemInventorySaveNumbers.ItemNumbers[this.UO_Inventory.UO_items[i].ID] =  itemInventorySaveNumbers.ItemNumbers[this.UO_Inventory.UO_items[i].ID] + 1;
				
				if(i > 5){
					// Slots past index 5 also send their offset from slot 6, so a match at i = 8
					// sends 2.
					itemInventorySaveNumbers.SendMessage("AddOneChip", i-6);
				}
				Destroy(gameObject);
				
			}
		}
		
	}
	
	
	
	public  virtual void  OpenMenu (){
		
		canPick = false;
	}
	
	
	
	public  virtual void  CloseMenu (){
		
		canPick = true;
	}
	
	
	
	public	virtual void  Main (){}
}
