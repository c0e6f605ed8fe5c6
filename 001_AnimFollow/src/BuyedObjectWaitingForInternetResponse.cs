/*
 * Serializable record that holds together an operation id, the chosen store item, its item id and
 * a slot number, all set in one step by its constructor.
 */
using UnityEngine;
using System;

[Serializable]
public class BuyedObjectWaitingForInternetResponse
{
	public int 							operationId;
	public PurchasableItem_Class		STORE_SelectedItem;
	public int							itemID;
	public int							selectedSlot;

	public BuyedObjectWaitingForInternetResponse(int _operationId, PurchasableItem_Class _STORE_SelectedItem, int _itemID, int _selectedSlot)
	{
		operationId			= _operationId;
		STORE_SelectedItem	= _STORE_SelectedItem;
		itemID				= _itemID;
		selectedSlot		= _selectedSlot;
	}
}
