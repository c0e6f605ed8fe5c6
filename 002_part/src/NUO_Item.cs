/*
 * A scene pickup that adds itself to the matching slot of NUO_Inventory when touched, if the
 * player is close enough and the slot is below its maximum. Touches are ignored between the
 * OpenMenu and CloseMenu notifications, which switch canPick off and on.
 */
using System;
using UnityEngine;

[Serializable()]
public class NUO_Item : MonoBehaviour
{

	public NUO_ItemClass item;
	public NUO_Inventory NUO_Inventory;
	private bool canPick;
	public GameObject playerTransform;
	
	public NUO_Item (){
		
		canPick = true;
		
	}
	
	public  virtual void  Start (){
		
		
		NotificationCenter.DefaultCenter().AddObserver(this,"OpenMenu");
		NotificationCenter.DefaultCenter().AddObserver(this,"CloseMenu");
		playerTransform = GameObject.FindGameObjectWithTag("Player");
		this.NUO_Inventory = (NUO_Inventory)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(NUO_Inventory));
	}

	public  virtual void  OnTouchBegan3D (){
		
		// Both lookups run again on every touch, so a Player or inventory that replaced the ones
		// found in Start is the one used.
		playerTransform = GameObject.FindGameObjectWithTag("Player");
		this.NUO_Inventory = (NUO_Inventory)GameObject.FindGameObjectWithTag("MenuInventory").GetComponent(typeof(NUO_Inventory));
		if(canPick)
		PickUpItem();
	}


	public	virtual void  PickUpItem (){
		
		// Scans only the first six slots, so NUO_items needs at least six entries.
		for(int i = 0; i < 6 ; i++){	
			if(item.itemTipology == this.NUO_Inventory.NUO_items[i].itemTipology){		
				
				// Pickup range is an absolute item-to-player offset of up to 2 on x and z and up to 3 on
				// y.
				if(Mathf.Abs(gameObject.transform.position.x - playerTransform.transform.position.x) <= 2
				   && Mathf.Abs(gameObject.transform.position.y - playerTransform.transform.position.y) <= 3
				   && Mathf.Abs(gameObject.transform.position.z - playerTransform.transform.position.z) <= 2){
					
				// With maxNumber 5, a count of 4 goes to 5 and the object is destroyed; at 5 the
				// pickup only logs and stays in the scene.
				if(this.NUO_Inventory.NUO_items[i].numberOfItem + 1 <= this.NUO_Inventory.NUO_items[i].maxNumber){
				this.NUO_Inventory.NUO_items[i].numberOfItem = this.NUO_Inventory.NUO_items[i].numberOfItem + 1;
				this.NUO_Inventory.NUO_items[i].icon = item.icon;
				Destroy(gameObject);
				}else
				Debug.Log("max number of " + this.NUO_Inventory.NUO_items[i].itemTipology + " item" );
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
