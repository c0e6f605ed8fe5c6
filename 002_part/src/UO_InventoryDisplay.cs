using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UO_InventoryDisplay : MonoBehaviour {
	//SOUND VARIABLES
	public float volume;
	public AudioClip buttonClipAllow;	// sound played when "Use" button can be pressed
	public AudioClip buttonClipDeny;	// sound played when "Use" button is disabled
	private float scaledWidth;
	private float scaledHeight;
	public GUISkin invSkinSource;
	public GUISkin UOButtonSkinSource;
	public GUISkin invSkin; // GUI Skin di riferimento
	public GUISkin UOButtonSkin; // GUI Skin di riferimento pulsante Use
	private bool displayUO_Inventory;
	public UO_Inventory UO_Inventory;
	public ItemInventoryContentSaveState itemInventoryContentSaveState;
	private Rect windowRect;
	public Texture noSelectionBorder;
	public Texture selectionBorderSelected;
	private bool enableHolo;
	private bool enableUseButton;
	private bool enableMakeButton;
	private bool enablePotentiateButton;
	private bool medikitSelected;
	private bool knifeSelected;
	private bool molotovSelected;
	private bool foodSelected;
	private bool painkillerSelected;
	private bool drugSelected;
	public int numberOfItems = 12; // indica il numero di item di cui visualizzare l'icona, quanto MASSIMO andrà assegnato in numberOfObjectType.
	public Texture[] iconForZeroObject; // array di icone con indici pari ai numeri nell'enum ItemType. Le icone dovranno essere quelle con aspetto scuro riferite agli item con numero == zero.
	public Texture BUTTON_combineTexture;
	public Texture BUTTON_notUsableTexture;
	private Texture texture; // variabile da rivedere: non ricordo a cosa serve! Forse da tenere per usi futuri?
	private Rect rectangle1; // rappresenta la dimensione e posizione di ogni item all'interno della griglia di icone. Le tre Rect successive sono di uso pratico ai fini dei calcoli.
	private Rect rectangle2;
	private Rect rectangle3;
	private int OffsetRectangleX; // offset in X di ogni icona all'interno della window.
	private int OffsetRectangleY; // offset in Y di ogni icona all'interno della window.
	public float windowRectX = 600;
	public float windowRectY = 100;
	public float windowRectWidth = 100;
	public float windowRectHeight = 400;
	public float maxDistanceForDrawIcon = 1;
	public float rectX = 20; // decide dove parte l'inserimento delle icone all'interno della window per lo spazio X.
	public float rectY; // decide dove parte l'inserimento delle icone all'interno della window per lo spazio Y.
	public float rectWidth = 45; // decide quanto è larga la griglia destinata ad alloggiare le icone degli item.
	public float rectHeight = 45; // decide quanto è alta la griglia destinata ad alloggiare le icone degli item.
	public float offsetFirstRectY = 15; // decide dove cominciano a creare le grafiche rispetto all'origine della window. Va a sommarsi a rectY.
	public float offsetBetweenRectY = 65;
	public float buttonUseRectX = 500;
	public float buttonUseRectY = 300;
	public float buttonUseRectWidth = 100;
	public float buttonUseRectHeight = 50;
	public ItemEquipmentSlotClass[] itemEquipSlotList;
	private int slotIndex = 1; // indice di slot per gli item, forse da rimettere a 0.
	public Rect buttonRemoveItemRect;
	public float buttonRemoveRectX;
	public float buttonRemoveRectY;
	public float buttonRemoveRectWidth;
	public float buttonRemoveRectHeight;
	public Rect equipSlotOneRect;
	public float equipSlotOneRectX;
	public float equipSlotOneRectY;
	public float equipSlotOneRectWidth;
	public float equipSlotOneRectHeight;
	public Rect equipSlotTwoRect;
	public float equipSlotTwoRectX;
	public float equipSlotTwoRectY;
	public float equipSlotTwoRectWidth;
	public float equipSlotTwoRectHeight;
	public Rect equipSlotThreeRect;
	public float equipSlotThreeRectX;
	public float equipSlotThreeRectY;
	public float equipSlotThreeRectWidth;
	public float equipSlotThreeRectHeight;
	public float descriptionRectangleX = 100;
	public float descriptionRectangleY = 100;
	public float descriptionRectangleWidth = 200;
	public float descriptionRectangleHeight = 100;
	private Rect graphicsNameItemRect0;
	public float graphicsNameItemRect0X;
	public float graphicsNameItemRect0Y;
	public float graphicsNameItemRect0Width;
	public float graphicsNameItemRect0Height;
	private Rect graphicsNameItemRect1;
	public float graphicsNameItemRect1X;
	public float graphicsNameItemRect1Y;
	public float graphicsNameItemRect1Width;
	public float graphicsNameItemRect1Height;
	private Rect graphicsNameItemRect2;
	public float graphicsNameItemRect2X;
	public float graphicsNameItemRect2Y;
	public float graphicsNameItemRect2Width;
	public float graphicsNameItemRect2Height;
	private Rect graphicsNameItemRect3;
	public float graphicsNameItemRect3X;
	public float graphicsNameItemRect3Y;
	public float graphicsNameItemRect3Width;
	public float graphicsNameItemRect3Height;
	// Buttons Title Language and different scripts //
	private string detectedLanguage;
	// Item List Title //
	public string buttonTextUse;
	public string buttonTextNotUse;
	public string buttonTextMake;
	public string buttonTextNotMake;
	public string buttonTextPotentiate;
	public string buttonTextNotPotentiate;
	public string buttonTextUseITA;
	public string buttonTextNotUseITA;
	public string buttonTextMakeITA;
	public string buttonTextNotMakeITA;
	public string buttonTextPotentiateITA;
	public string buttonTextNotPotentiateITA;
	public string buttonTextUseENG;
	public string buttonTextNotUseENG;
	public string buttonTextMakeENG;
	public string buttonTextNotMakeENG;
	public string buttonTextPotentiateENG;
	public string buttonTextNotPotentiateENG;
	private string healthText;
	public string healthText_ITA;
	public string healthText_ENG;
	private string strenghtText;
	public string strenghtText_ITA;
	public string strenghtText_ENG;
	private string stealthAttackText;
	public string stealthAttackText_ITA;
	public string stealthAttackText_ENG;
	private string quantityTextString;
	public string quantityTextString_ITA = "Quantita'";
	public string quantityTextString_ENG = "Amount";
	private bool setLanguage = true; // necessario per attivare la rilevazione della lingua del sistema.
	public Vector2 Offset;
	public Vector2 startPosition;
	public Vector2 itemIconSize = new Vector2(60, 60);
	public float originalWidth = 960;  // define here the original resolution
    public float originalHeight = 640; // you used to create the GUI contents 
	private Vector3 scale;
	private float percent = 100;
	public LoadedLevelNameExposer loadedLevelNameExposer_ABS;
	public Vector2 itemLabelPosition;
	private GlobalAspectRatioGuiManager_J globalAspectRatioGuiManager_J;
	public float currentX;
	public float currentY;
		
	public void Awake() {
		NotificationCenter.DefaultCenter().AddObserver(this, "OpenCloseUO_Inventory");
		NotificationCenter.DefaultCenter().AddObserver(this, "DeselectAllOnExit");
		detectedLanguage = Application.systemLanguage.ToString();
		// The lookup needs an object tagged "UsefullScripts" that carries
		// GlobalAspectRatioGuiManager_J. Without it, Awake throws here and none of the rects or
		// texts below get set.
		globalAspectRatioGuiManager_J = (GlobalAspectRatioGuiManager_J)GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent(typeof(GlobalAspectRatioGuiManager_J));
		Vector2 ratio = globalAspectRatioGuiManager_J.GetCorrectAspectRatio();
		scaledWidth = ratio.x;
		scaledHeight = ratio.y;
		// Every layout value is a percentage of the scaled size from
		// GlobalAspectRatioGuiManager_J: value / 100 * scaled. For example, windowRectX 600 with
		// scaledWidth 10 gives 60. These rects are built only once here, so a later change in
		// aspect ratio is not picked up.
		windowRect = new Rect((windowRectX/percent*scaledWidth),(windowRectY/percent*scaledHeight),(windowRectWidth/percent*scaledWidth),(windowRectHeight/percent*scaledHeight)); //la window si estende per la larghezza che serve all'inserimento di un max di ...icone : (rectWidth * ...) e per una scala di rectHeight.
		OffsetRectangleY = (int)(offsetFirstRectY/percent*scaledHeight); // offset dal quale cominciare la colonna delle icone.
		rectangle1 = new Rect((rectX/percent*scaledWidth), (rectY/percent*scaledHeight), (rectWidth/percent*scaledWidth), (rectHeight/percent*scaledHeight)); // definisce un rettangolo per l'inserimento delle icone all'interno della window.
		// The font sizes are copied from the source skins into the working skins, so the working
		// skins are written over each time this component wakes.
		invSkin.GetStyle("Description").fontSize = invSkinSource.GetStyle("Description").fontSize;
		invSkin.label.fontSize = invSkinSource.label.fontSize;
		UOButtonSkin.button.fontSize = UOButtonSkinSource.button.fontSize;
		// itemEquipSlotList must hold at least three entries. Index 0 is the upgrade slot, and 1
		// and 2 are the weapon slots.
		itemEquipSlotList[0].equipSlotRect = new Rect((itemEquipSlotList[0].equipSlotRectX/percent*scaledWidth),(itemEquipSlotList[0].equipSlotRectY/percent*scaledHeight),(itemEquipSlotList[0].equipSlotRectWidth/percent*scaledWidth),(itemEquipSlotList[0].equipSlotRectHeight/percent*scaledHeight));
		itemEquipSlotList[1].equipSlotRect = new Rect((itemEquipSlotList[1].equipSlotRectX/percent*scaledWidth),(itemEquipSlotList[1].equipSlotRectY/percent*scaledHeight),(itemEquipSlotList[1].equipSlotRectWidth/percent*scaledWidth),(itemEquipSlotList[1].equipSlotRectHeight/percent*scaledHeight));
		itemEquipSlotList[2].equipSlotRect = new Rect((itemEquipSlotList[2].equipSlotRectX/percent*scaledWidth),(itemEquipSlotList[2].equipSlotRectY/percent*scaledHeight),(itemEquipSlotList[2].equipSlotRectWidth/percent*scaledWidth),(itemEquipSlotList[2].equipSlotRectHeight/percent*scaledHeight));
		graphicsNameItemRect0 = new Rect((graphicsNameItemRect0X/percent*scaledWidth),(graphicsNameItemRect0Y/percent*scaledHeight),(graphicsNameItemRect0Width/percent*scaledWidth),(graphicsNameItemRect0Height/percent*scaledHeight));
		graphicsNameItemRect1 = new Rect((graphicsNameItemRect1X/percent*scaledWidth),(graphicsNameItemRect1Y/percent*scaledHeight),(graphicsNameItemRect1Width/percent*scaledWidth),(graphicsNameItemRect1Height/percent*scaledHeight));
		graphicsNameItemRect2 = new Rect((graphicsNameItemRect2X/percent*scaledWidth),(graphicsNameItemRect2Y/percent*scaledHeight),(graphicsNameItemRect2Width/percent*scaledWidth),(graphicsNameItemRect2Height/percent*scaledHeight));
		graphicsNameItemRect3 = new Rect((graphicsNameItemRect3X/percent*scaledWidth),(graphicsNameItemRect3Y/percent*scaledHeight),(graphicsNameItemRect3Width/percent*scaledWidth),(graphicsNameItemRect3Height/percent*scaledHeight));
		// Application.systemLanguage.ToString() gives names such as "Italian" or "English". Any
		// other language falls back to the English texts.
		switch(detectedLanguage) {
			case "Italian":
				buttonTextUse = buttonTextUseITA;
				buttonTextNotUse = buttonTextNotUseITA;
				buttonTextMake = buttonTextMakeITA;
				buttonTextNotMake = buttonTextNotMakeITA;
				buttonTextPotentiate = buttonTextPotentiateITA;
				buttonTextNotPotentiate = buttonTextNotPotentiateITA;
				quantityTextString = quantityTextString_ITA;
				healthText = healthText_ITA;
				strenghtText = strenghtText_ITA;
				stealthAttackText = stealthAttackText_ITA;
				break;
			case "English":
				buttonTextUse = buttonTextUseENG;
				buttonTextNotUse = buttonTextNotUseENG;
				buttonTextMake = buttonTextMakeENG;
				buttonTextNotMake = buttonTextNotMakeENG;
				buttonTextPotentiate = buttonTextPotentiateENG;
				buttonTextNotPotentiate = buttonTextNotPotentiateENG;
				quantityTextString = quantityTextString_ENG;
				healthText = healthText_ENG;
				strenghtText = strenghtText_ENG;
				stealthAttackText = stealthAttackText_ENG;
				break;
			default:
				buttonTextUse = buttonTextUseENG;
				buttonTextNotUse = buttonTextNotUseENG;
				buttonTextMake = buttonTextMakeENG;
				buttonTextNotMake = buttonTextNotMakeENG;
				buttonTextPotentiate = buttonTextPotentiateENG;
				buttonTextNotPotentiate = buttonTextNotPotentiateENG;
				quantityTextString = quantityTextString_ENG;
				healthText = healthText_ENG;
				strenghtText = strenghtText_ENG;
				stealthAttackText = stealthAttackText_ENG;
				break;
		}
	}
	
	/// <summary>
	/// This returns the three slot IDs to the caller through SendMessage("SetEquippedItemsID"), in
	/// slot order 0, 1, 2. A slot that has been emptied reports -1.
	/// </summary>
	public void GetEquippedItemsID(GameObject caller) {
		int[] equippedItems = null;
		equippedItems = new int[3];
		equippedItems[0] = itemEquipSlotList[0].ID;
		equippedItems[1] = itemEquipSlotList[1].ID;
		equippedItems[2] = itemEquipSlotList[2].ID;
		caller.SendMessage("SetEquippedItemsID", equippedItems);
	}
	
	/// <summary>
	/// This takes the result of GUI.Button and hands it back unchanged, so the click sound plays
	/// only on the frame the button is pressed. It needs an AudioSource on the same GameObject.
	/// </summary>
	public bool PlayButtonSound(bool value) {
    	if(value) GetComponent<AudioSource>().PlayOneShot(buttonClipAllow);
    	return value;
    }
    
    public bool PlayButtonSoundDeny(bool value) {
    	if(value) GetComponent<AudioSource>().PlayOneShot(buttonClipDeny);
    	return value;
    }
    
    
	// apertura e chiusura inventario, opzioni, holo viewer e attack node menu
	public void OpenCloseUO_Inventory(Notification show) {
		object value = show.data; 
		// Convert.ToBoolean throws if the notification data cannot be read as a boolean.
		if (System.Convert.ToBoolean(value))
		displayUO_Inventory = true;
		else
		displayUO_Inventory = false;
	}
	
	public void ShowItemEquipment(bool show) {
		if(show) { 
			displayUO_Inventory = true;
			SendMessage("ShowBoosterList", true);
		}
		else {
			displayUO_Inventory = false;
			SendMessage("ShowBoosterList", false);
			// Closing the panel clears every selection, so the next open starts with nothing
			// selected.
			DeselectAllOnExit();
		}
	}
	
	public void OnGUI() {
		// The panel is drawn only when the loaded level is "MainScreen".
		if(loadedLevelNameExposer_ABS.currentLoadedLevelName=="MainScreen") {
			GUI.skin = invSkin;
			// The GUI matrix scales everything drawn after it from the 960x640 design size to the
			// real screen. For example, a 1920-wide screen gives scale.x 2.
			scale.x = Screen.width / originalWidth; // calculate hor scale
		    scale.y = Screen.height / originalHeight; // calculate vert scale
		    scale.z = 1;
		    var svMat = GUI.matrix; // save current matrix
		    // substitute matrix - only scale is altered from standard
		    GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale); 
			if(displayUO_Inventory) {
				if (GUI.Button(graphicsNameItemRect0, healthText, "GraphicsName")) {
				}
				if (GUI.Button(graphicsNameItemRect1, strenghtText, "GraphicsName")) {
				}
				if (GUI.Button(graphicsNameItemRect2, stealthAttackText, "GraphicsName")) {
				}
				if (GUI.Button(graphicsNameItemRect3, "Chip", "GraphicsName")) {
				}
				// Window ID 2 must stay unique among the GUI.Window calls of other scripts.
				windowRect = GUI.Window(2, windowRect, DisplayInventoryWindow,"");
				GUI.skin = UOButtonSkin;
				// r walks the item types in order, so the items are handled grouped by
				// itemTipology. Types numbered at or above numberOfItems are never shown.
				for (int r = 0; r < numberOfItems; r++) {
					for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
						if((int)UO_Inventory.UO_items[i].itemTipology == r){ // sempre evidenziando l'enum UO_ItemType: 0 = vendor, 1 = armor, 2 = weapon, 3 = utility , 4 = consumables.
							if(UO_Inventory.UO_items[i].isSelected){
								if(UO_Inventory.UO_items[i].isUsable){
									// PULSANTE USE
									GUI.skin.button.normal.background = (Texture2D)BUTTON_combineTexture;
									// Only one button is drawn at a time. The Use button sits on a
									// fixed rect, and the state of the selected item decides
									// whether it plays the allow sound or the deny sound.
									if (PlayButtonSound(GUI.Button(new Rect( // definizione dei bottoni relativi agli item.
							                    (buttonUseRectX/percent*scaledWidth), 
							                    (buttonUseRectY/percent*scaledHeight),
												(buttonUseRectWidth/percent*scaledWidth),
							                    (buttonUseRectHeight/percent*scaledHeight)), 
							                    	buttonTextUse))){
										// Selections are cleared before the item is equipped.
										DeselectAllOnExit();
										EquipItemInSlot(i);
									}
								}
								else {
									// PULSANTE DO NOT USE
									GUI.skin.button.normal.background = (Texture2D)BUTTON_notUsableTexture;
									if (PlayButtonSoundDeny(GUI.Button(new Rect( // definizione dei bottoni relativi agli item.
							                    (buttonUseRectX/percent*scaledWidth), 
							                    (buttonUseRectY/percent*scaledHeight),
												(buttonUseRectWidth/percent*scaledWidth),
							                    (buttonUseRectHeight/percent*scaledHeight)), 
							                    	buttonTextNotUse))){
									}
								}
							}
						} 
					}
				}//FINE FOR INTERNED
			}//FINE ENABLED
		}
	}//FINE FUNZIONE GUI
	
	// AUTO EQUIPAGGIA GLI ITEM N E N-1: GLI ITEM N-1 finiscono nel primo slot se disponibile, altrimenti venir craffati.
	public void AutoEquipInSlot(int slot, int id) {
		if(slot==1){
			// An item can't be in both weapon slots at once. Equipping into slot 1 an ID that slot
			// 2 already holds is refused, and the same goes the other way round.
			if (itemEquipSlotList[2].ID == UO_Inventory.UO_items[id].ID) {
				// The sounds are muted on "TitleScreen", where this runs to put back the saved
				// equipment.
				if(Application.loadedLevelName!="TitleScreen")
					PlayButtonSoundDeny(true);
				DeselectAllOnExit();
				return;
			}
		}
		else if(slot==2){
			if (itemEquipSlotList[1].ID == UO_Inventory.UO_items[id].ID) {
				if(Application.loadedLevelName!="TitleScreen")
					PlayButtonSoundDeny(true);
				DeselectAllOnExit();
				return;
			}
		}
		// Slot contents are indexed by the id argument. Callers pass an item ID, so IDs are taken
		// to match positions in UO_items.
		itemEquipSlotList[slot].ID = UO_Inventory.UO_items[id].ID;
		itemEquipSlotList[slot].isUsed = true;
		itemEquipSlotList[slot].iconTexture = UO_Inventory.UO_items[id].icon;
		itemEquipSlotList[slot].name = UO_Inventory.UO_items[id].name;
		// Each change to a slot is also written to the save state, so the slots and the saved list
		// stay in step.
		itemInventoryContentSaveState.SetEquippedItemSaveList(slot,UO_Inventory.UO_items[id].ID,true, UO_Inventory.UO_items[id].icon);
		if(Application.loadedLevelName!="TitleScreen")
			PlayButtonSound(true);
		DeselectAllOnExit();
	}
	
	//EQUIPAGGIA UN ITEM
	public void EquipItemInSlot(int id) {
		//UPGRADE ITEM
		if (id > 5) {
		  	// Indices above 5 are upgrade items and go only to slot 0. If slot 0 is taken, it is
		  	// first emptied and this method is called again through UnequipItemFromSlot.
		  	if(itemEquipSlotList[0].isUsed) 
		  		UnequipItemFromSlot(0,id);
			else {
					itemEquipSlotList[0].ID = UO_Inventory.UO_items[id].ID;
					itemEquipSlotList[0].isUsed = true;
					itemEquipSlotList[0].iconTexture = UO_Inventory.UO_items[id].icon;
					itemEquipSlotList[0].name = UO_Inventory.UO_items[id].name;
					itemInventoryContentSaveState.SetEquippedItemSaveList(0,UO_Inventory.UO_items[id].ID,true, UO_Inventory.UO_items[id].icon);
					PlayButtonSound(true);
					DeselectAllOnExit();
			}
		}
		//WEAPON ITEM
		else {
			// When both weapon slots are full, slot slotIndex is replaced, unless the item is
			// already equipped in one of them.
			if(itemEquipSlotList[1].isUsed && itemEquipSlotList[2].isUsed){
				if(itemEquipSlotList[1].ID==UO_Inventory.UO_items[id].ID || itemEquipSlotList[2].ID==UO_Inventory.UO_items[id].ID){
					DeselectAllOnExit();
					PlayButtonSoundDeny(true);
				}
				else 
					UnequipItemFromSlot(slotIndex, id);
				return;
			}
			else {
				// The same duplicate check as in AutoEquipInSlot, applied to the slot that will be
				// filled next.
				if(slotIndex==1){
					if (itemEquipSlotList[2].ID == UO_Inventory.UO_items[id].ID) {
						DeselectAllOnExit();
						PlayButtonSoundDeny(true);
						return;
					}
				}
				else if(slotIndex==2){
					if (itemEquipSlotList[1].ID == UO_Inventory.UO_items[id].ID) {
						DeselectAllOnExit();
						PlayButtonSoundDeny(true);
						return;
					}
				}
				itemEquipSlotList[slotIndex].ID = UO_Inventory.UO_items[id].ID;
				itemEquipSlotList[slotIndex].isUsed = true;
				itemEquipSlotList[slotIndex].iconTexture = UO_Inventory.UO_items[id].icon;
				itemEquipSlotList[slotIndex].name = UO_Inventory.UO_items[id].name;
				itemInventoryContentSaveState.SetEquippedItemSaveList(slotIndex,UO_Inventory.UO_items[id].ID,true, UO_Inventory.UO_items[id].icon); //inserisco l'item equippaggiato nella lista degli item salvati per l'employment.
				PlayButtonSound(true);
				DeselectAllOnExit();
				// slotIndex alternates 1, 2, 1, and so on, so the weapon slots are filled in turn.
				if(slotIndex==2)
					slotIndex=1;
				else if(slotIndex==1)
					slotIndex+=1;
			}
		}
	}
	
	/// <summary>
	/// The slot is reset to ID -1 with its free icon. If id is not -1, that item is equipped
	/// straight after, which is how a full slot gets replaced.
	/// </summary>
	public void UnequipItemFromSlot(int slot, int id) {
		itemEquipSlotList[slot].ID = -1;
		itemEquipSlotList[slot].isUsed = false;
		itemEquipSlotList[slot].iconTexture = itemEquipSlotList[slot].iconTextureFree;
		itemEquipSlotList[slot].name = string.Empty;
		itemInventoryContentSaveState.SetEquippedItemSaveList(slot,-1,false, null);
		if(id!=-1)
			EquipItemInSlot(id);
	}
	
	//DESELEZIONE DI TUTT GLI UO ITEM TRANNE IL PASSATO IN INGRESSO
	public void DeselectAllOtherUO_Item(int exception) {
		for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
			if(UO_Inventory.UO_items[i].isSelected && i!=exception){
				UO_Inventory.UO_items[i].isSelected=false;
			}
		}
	}
	
	//DESELEZIONE DI TUTT GLI UO ITEM
	public void DeselectAllOnExit() {
		for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
			UO_Inventory.UO_items[i].isSelected = false;
		}
	}
	
	//interfaccia inventario UO
	public void DisplayInventoryWindow(int windowID) {
		//definizione pulsanti equip items
		GUI.skin = UOButtonSkin;
		// Clicking a slot puts the selected item into it if the item's kind fits. With nothing
		// selected, or after the item is refused, the slot is emptied instead.
		if (PlayButtonSound(GUI.Button(itemEquipSlotList[0].equipSlotRect, itemEquipSlotList[0].iconTexture, "ChipSlot"))) {
			for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
				if (UO_Inventory.UO_items[i].isSelected) {
					// The loop returns after the first match, so at most one item is equipped per
					// click.
					if(UO_Inventory.UO_items[i].ID > 5){
						//UpgradeItem
						AutoEquipInSlot(0, UO_Inventory.UO_items[i].ID);
						return;
					}
					else {
						DeselectAllOnExit();
						PlayButtonSoundDeny(true); 
					}
				}
			}
			if (itemEquipSlotList[0].isUsed)
				UnequipItemFromSlot(0,-1);
		}
		if (PlayButtonSound(GUI.Button(itemEquipSlotList[1].equipSlotRect, itemEquipSlotList[1].iconTexture, "ItemSlot"))) {
			for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
				if (UO_Inventory.UO_items[i].isSelected) {
					if(UO_Inventory.UO_items[i].ID <= 5){
						AutoEquipInSlot(1, UO_Inventory.UO_items[i].ID);
						return;
					}
					else {
						DeselectAllOnExit();
						PlayButtonSoundDeny(true); 
					}
				}
			}
			if (itemEquipSlotList[1].isUsed) {
				UnequipItemFromSlot(1,-1);
			}
		}
		if (PlayButtonSound(GUI.Button(itemEquipSlotList[2].equipSlotRect, itemEquipSlotList[2].iconTexture, "ItemSlot"))) {
			for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
				if (UO_Inventory.UO_items[i].isSelected) {
					if(UO_Inventory.UO_items[i].ID <= 5){
						AutoEquipInSlot(2, UO_Inventory.UO_items[i].ID);
						return;
					}
					else {
						DeselectAllOnExit();
						PlayButtonSoundDeny(true); 
					}
				}
			}
			if (itemEquipSlotList[2].isUsed) 
				UnequipItemFromSlot(2,-1);
		}
		//creazione delle icone
		GUI.skin = invSkin;
		// The icon grid uses currentX and currentY as a running cursor. It is put back to
		// startPosition after the last item, so every frame starts drawing from the same origin.
		for (int r=0; r < numberOfItems; r++) {
			for (int i = 0; i < UO_Inventory.UO_items.Length; i++) {
				if((int)UO_Inventory.UO_items[i].itemTipology == r){ // sempre evidenziando l'enum UO_ItemType: 0 = vendor, 1 = armor, 2 = weapon, 3 = utility , 4 = consumables.
					if(UO_Inventory.UO_items[i].numberOfItem>0){
						GUI.DrawTexture(new Rect(currentX + Offset.x/percent*scaledWidth,currentY + Offset.y/percent*scaledHeight,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight), UO_Inventory.UO_items[i].icon);
						// isUsable follows numberOfItem each frame, and the Use button reads it to
						// choose between Use and the refused state.
						UO_Inventory.UO_items[i].isUsable=true; // serve a prevenire bug relativi alla deselezione dell'item.
					}
					else {
						// iconForZeroObject is indexed by the item's position in the array, so it
						// needs at least as many entries as UO_items.
						GUI.DrawTexture(new Rect(currentX + Offset.x/percent*scaledWidth,currentY + Offset.y/percent*scaledHeight,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight), iconForZeroObject[i]);
						UO_Inventory.UO_items[i].isUsable=false;
					}
					// The label offset is the icon size divided by itemLabelPosition. For example,
					// an icon 60 wide with itemLabelPosition.x 2 gives 30, so a value of zero
					// there puts the label at infinity.
					GUI.Label(new Rect(currentX + Offset.x/percent*scaledWidth + itemIconSize.x/percent*scaledWidth/itemLabelPosition.x,currentY + Offset.y/percent*scaledHeight + itemIconSize.y/percent*scaledHeight/itemLabelPosition.y,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight), quantityTextString + UO_Inventory.UO_items[i].numberOfItem, "Stacks"); // la stampa del numero di oggetti
					if(UO_Inventory.UO_items[i].isSelected) {
						GUI.depth = 0;
						GUI.DrawTexture(new Rect(currentX + Offset.x/percent*scaledWidth,currentY + Offset.y/percent*scaledHeight,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight),selectionBorderSelected); // creazione del cornicione sull'item.
						switch(detectedLanguage) {
							
							case "Italian":
								GUI.Label(new Rect((descriptionRectangleX/percent*scaledWidth), (descriptionRectangleY/percent*scaledHeight), (descriptionRectangleWidth/percent*scaledWidth), (descriptionRectangleHeight/percent*scaledHeight)), string.Empty + UO_Inventory.UO_items[i].descriptionITA ,"Description"); // area di testo con descrizione.
								break;
							case "English":
								GUI.Label(new Rect((descriptionRectangleX/percent*scaledWidth), (descriptionRectangleY/percent*scaledHeight), (descriptionRectangleWidth/percent*scaledWidth), (descriptionRectangleHeight/percent*scaledHeight)), string.Empty + UO_Inventory.UO_items[i].descriptionENG ,"Description"); // area di testo con descrizione.
								break;
							default:
								GUI.Label(new Rect((descriptionRectangleX/percent*scaledWidth), (descriptionRectangleY/percent*scaledHeight), (descriptionRectangleWidth/percent*scaledWidth), (descriptionRectangleHeight/percent*scaledHeight)), string.Empty + UO_Inventory.UO_items[i].descriptionENG ,"Description"); // area di testo con descrizione.
								break;
						}
					}
					else {
						GUI.depth = 0;
						GUI.DrawTexture(new Rect(currentX + Offset.x/percent*scaledWidth,currentY + Offset.y/percent*scaledHeight,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight),noSelectionBorder); // creazione del cornicione sull'item.
					}
					// An invisible button over the icon handles selection. The other items are
					// deselected first, so only one item stays selected.
					if (PlayButtonSound(GUI.Button(new Rect(currentX + Offset.x/percent*scaledWidth,currentY + Offset.y/percent*scaledHeight,itemIconSize.x/percent*scaledWidth,itemIconSize.y/percent*scaledHeight), string.Empty))) {
						DeselectAllOtherUO_Item(i);
						int numberOfPreviousItem = 0;
						// numberOfPreviousItem is always 0 here, so isCreable is set only when
						// numberOfObjectNeededForConstruction is also 0 and not 0 at once, and it
						// always ends up false.
						if(numberOfPreviousItem==UO_Inventory.UO_items[i].numberOfObjectNeededForConstruction && UO_Inventory.UO_items[i].numberOfObjectNeededForConstruction!=0) {
							UO_Inventory.UO_items[i].isSelected = true;
							UO_Inventory.UO_items[i].isCreable = true;
						}
						else {
							UO_Inventory.UO_items[i].isSelected = true;
							UO_Inventory.UO_items[i].isCreable = false;
						}
						// Only items below the top level (Level_6) can be upgraded further.
						if(UO_Inventory.UO_items[i].level<UO_Level.Level_6)
							UO_Inventory.UO_items[i].isPotentiable = true;
						else
							UO_Inventory.UO_items[i].isPotentiable = false;
						
					}
					currentX += itemIconSize.x/percent*scaledWidth + Offset.x/percent*scaledWidth;
					// se si deve cambiare riga con le icone.
					if (i == 1 || i == 3 || i == 5) {
						// currentY si riferisce all'item nella riga su cui si è.
						currentX = startPosition.x/percent*scaledWidth;
						// altezza dell'item e suo spazio.
						currentY += itemIconSize.y/percent*scaledHeight + Offset.y/percent*scaledHeight;
					}
					if(i==UO_Inventory.UO_items.Length -1){
						currentX = startPosition.x/percent*scaledWidth;
						currentY = startPosition.y/percent*scaledHeight;
					}
				}
			}//FINE FOR INTERNO DI CONTROLLO SU INDICE ARRAY
		}//FINE FOR PRINCIPALE SULLA GRIGLIA
	}//FINE DISPLAY
}
