/*
 * A touch pickup for NUSO_Inventory. While canPick is set, it finds the slot of the same
 * itemTipology among the first six and checks the distance to the player and the slot's maxNumber.
 * If both pass, it raises the count, copies its icon and destroys itself. OpenMenu and CloseMenu
 * notifications switch canPick off and on.
 */
using System;
using UnityEngine;

[Serializable()]
public class NUSO_Item : MonoBehaviour
{
	public NUSO_ItemClass item;
	public NUSO_Inventory NUSO_Inventory;
	private bool canPick;
	public GameObject playerTransform;
	
	public NUSO_Item (){
		
		canPick = true;

	}

	public  virtual void  Start (){
		
		
		NotificationCenter.DefaultCenter().AddObserver(this,"OpenMenu");
		NotificationCenter.DefaultCenter().AddObserver(this,"CloseMenu");
		playerTransform = GameObject.FindGameObjectWithTag("Player");
		this.NUSO_Inventory = (NUSO_Inventory)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(NUSO_Inventory));
	}



	public  virtual void  OnTouchBegan3D (){
		
		// Uses the Player and inventory found in Start, without looking them up again on each
		// touch.
		if(canPick)
		PickUpItem();
		
	}

	
	public	virtual void  PickUpItem (){
		
		for(int i = 0; i < 6 ; i++){	
			if(item.itemTipology == this.NUSO_Inventory.NUSO_items[i].itemTipology){
				
				// The range is tighter on x and z: an offset of (1.5, 3, 1.5) still picks up, but
				// (2, 0, 0) does not.
				if( Mathf.Abs(gameObject.transform.position.x - playerTransform.transform.position.x) <= 1.5f
				   && Mathf.Abs(gameObject.transform.position.y - playerTransform.transform.position.y) <= 3
				   && Mathf.Abs(gameObject.transform.position.z - playerTransform.transform.position.z) <= 1.5f)
				{
					
					if(this.NUSO_Inventory.NUSO_items[i].numberOfItem + 1 <= this.NUSO_Inventory.NUSO_items[i].maxNumber){
						this.NUSO_Inventory.NUSO_items[i].numberOfItem = this.NUSO_Inventory.NUSO_items[i].numberOfItem + 1;
						
						
						this.NUSO_Inventory.NUSO_items[i].icon = item.icon;
						
						Destroy(gameObject);
					}else
						Debug.Log("max number of  " + this.NUSO_Inventory.NUSO_items[i].itemTipology + "  item" );
				}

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
