/*
 * Translates the Show notifications from the menu bar into open and close messages for the
 * individual inventory panels. Each handler reads the notification's data through
 * Convert.ToBoolean, so false or a null payload takes the closing path. Only ShowInventory and
 * ShowEquipment post anything; the store, map and pause handlers post nothing in either case.
 */
using System;
using UnityEngine;

[Serializable()]
public class WindowsMenuManager : MonoBehaviour
{
	public WindowsMenuManager (){}
	
	public  virtual void  Start (){
		
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowStore");
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowInventory");
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowEquipment");
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowMap");
		NotificationCenter.DefaultCenter().AddObserver(this,"ShowPauseMenu");
	}
	
	public  virtual void  ShowStore ( Notification  show  ){
		
		var _switch1 = show.data;
		if (Convert.ToBoolean(_switch1)) {
			
		}
	}
	
	public  virtual void  ShowInventory ( Notification  show  ){
		
		var _switch2 = show.data;
		if (Convert.ToBoolean(_switch2)) {
			
			// Opening posts ShowInventoryNotUsable and the three OpenClose messages for the NUO,
			// NUSO and UO inventories, all with true.
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowInventoryNotUsable",  true);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseNUO_Inventory",  true);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseNUSO_Inventory",  true);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseUO_Inventory",  true);
			
			
			
			
			
		} else {
			
			// DeselectAllOnExit is posted first, without data, ahead of the four closing messages.
			NotificationCenter.DefaultCenter().PostNotification(this, "DeselectAllOnExit");
			
			NotificationCenter.DefaultCenter().PostNotification(this, "ShowInventoryNotUsable",  false);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseNUO_Inventory",  false);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseNUSO_Inventory",  false);
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseUO_Inventory",  false);
			
			
		}
	}
	
	public  virtual void  ShowEquipment ( Notification  show  ){
		
		var _switch3 = show.data;
		if (Convert.ToBoolean(_switch3)) {
			
			// Equipment uses a single message whose payload matches the flag received.
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseEquipmentInventory",  true);
			
			
		} else {
			
			
			NotificationCenter.DefaultCenter().PostNotification(this, "OpenCloseEquipmentInventory",  false);
		}
	}
	
	public  virtual void  ShowMap ( Notification  show  ){
		
		var _switch4 = show.data;
		if (Convert.ToBoolean(_switch4)) {
			
			
		}
	}
	
	public  virtual void  ShowPauseMenu ( Notification  show  ){
		
		var _switch5 = show.data;
		if (Convert.ToBoolean(_switch5)) {
			
			
		}
	}
	
	public	virtual void  Main (){}
}
