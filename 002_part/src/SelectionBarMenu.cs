/*
 * Draws a top menu bar of six textured buttons and turns clicks into NotificationCenter messages.
 * The bar shows after OpenMenu and hides after CloseMenu, and DisableButtons hides it until
 * EnableButtons. Start computes scale factors from the screen's aspect ratio, lays out the button
 * rectangles and picks Italian or English labels from the system language. SelectButton keeps one
 * of the five non-back buttons highlighted.
 */
using System;
using UnityEngine;

[Serializable()]
public class SelectionBarMenu : MonoBehaviour
{
	/// <summary>
	/// Screen size divided by the native size of the matching aspect bucket, set in Start.
	/// </summary>
	private	float scaledWidth;
	private float scaledHeight ;
	private bool menuBarIsVisible;
	
	
	public GUISkin menuSkin;
	
	public Texture baseBackgroundTexture_ALL;
	public Texture inventoryBackgroundTexture_ENG;
	public Texture equipmentBackgroundTexture_ENG;
	
	public Texture inventoryBackgroundTexture_ITA;
	public Texture equipmentBackgroundTexture_ITA;
	
	public Texture backButtonTextureON;
	public Texture backButtonTextureOFF;
	
	public Texture storeButtonTextureON;
	public Texture storeButtonTextureOFF;
	
	public Texture inventoryButtonTextureON;
	public Texture inventoryButtonTextureOFF;
	
	public Texture equipmentButtonTextureON;
	public Texture equipmentButtonTextureOFF;
	
	public Texture mapButtonTextureON;
	public Texture mapButtonTextureOFF;
	
	public Texture menuButtonTextureON;
	public Texture menuButtonTextureOFF;
	
	private Texture backButtonTexture;
	private Texture storeButtonTexture;
	private Texture inventoryButtonTexture;
	private Texture equipmentButtonTexture;
	private Texture mapButtonTexture;
	private Texture menuButtonTexture;
	
	private Rect backButtonRectangle;
	private Rect storeButtonRectangle;
	private Rect inventoryButtonRectangle;
	private Rect equipmentButtonRectangle;
	private Rect mapButtonRectangle;
	private Rect menuButtonRectangle;
	/// <summary>
	/// Holds the system language name as a string, which Start compares by value.
	/// </summary>
	public object languageDetected;
	
	/// <summary>
	/// 0 selects the Italian labels and 1 the English ones.
	/// </summary>
	public int languageSelector;
	
	private string backText,
	         storeText,
	         inventoryText,
	         equipmentText,
	         mapText,
	         menuText;
	
	private bool backBackgroundEnabled,
	         storeBackgroundEnabled,
	         inventoryBackgroundEnabled,
	         equipmentBackgroundEnabled,
	         mapBackgroundEnabled,
	         menukBackgroundEnabled;
	
	private bool disableButtons;
	
	
	/// <summary>
	/// Starts with Inventory as the highlighted button, matching the ON texture that Start gives
	/// it.
	/// </summary>
	public SelectionBarMenu (){
		
		this.languageSelector = 1;
		this.inventoryBackgroundEnabled = true;
		
	}
	
	public  virtual void  Start (){
		
		NotificationCenter.DefaultCenter().AddObserver(this,"OpenMenu");
		NotificationCenter.DefaultCenter().AddObserver(this,"CloseMenu");
		
		NotificationCenter.DefaultCenter().AddObserver(this,"DisableButtons");
		NotificationCenter.DefaultCenter().AddObserver(this,"EnableButtons");
		
		
		// These defaults apply when the ratio falls in no bucket: exactly 1.4 or 1.6, up to 1.2,
		// or from 1.8 upward.
		var nativeWidth = 960.0f ;
		var nativeHeight = 640.0f ;
		
		
		float screenWith =  Screen.width;
		float screenHeigth = Screen.height;
		
		int ratio = 1;
		
		//IPAD RATIO 
		if(screenWith / screenHeigth > 1.2f && screenWith / screenHeigth < 1.4f){
			
			// Example: 1024x768 gives about 1.333, so the native size becomes 960x720 and
			// scaledWidth is 1024/960, about 1.067.
			nativeWidth = 960f;
			nativeHeight = 720f;
			ratio = 0;
			
			//ANDROID RATIO
		}else if(screenWith / screenHeigth > 1.4f && screenWith / screenHeigth < 1.6f){
			
			nativeWidth = 960f;
			nativeHeight = 640f;
			ratio = 1;
			
			//IPHONE RATIO
		}else if(screenWith / screenHeigth > 1.6f && screenWith / screenHeigth < 1.8f){
			
			// Example: 1136x640 gives about 1.775, landing here with 960x540, so scaledHeight is
			// 640/540, about 1.185.
			nativeWidth = 960.0f ;
			nativeHeight = 540.0f ;
			ratio = 2;
			
		}
		
		
		scaledWidth  = screenWith/nativeWidth ;
		scaledHeight = screenHeigth/nativeHeight ;
		
		
		backButtonTexture = backButtonTextureOFF;
		storeButtonTexture = storeButtonTextureOFF;
		inventoryButtonTexture = inventoryButtonTextureON;
		equipmentButtonTexture = equipmentButtonTextureOFF;
		mapButtonTexture = mapButtonTextureOFF;
		menuButtonTexture = menuButtonTextureOFF;
		
		// Six equal cells are chained along the top edge, each starting at the previous one's
		// right side. Widths use integer division, so a 1024-pixel screen gives 170-pixel cells
		// and leaves 4 pixels at the right.
		this.backButtonRectangle = new Rect(0,0 , Screen.width/6  , Screen.height/8);
		this.storeButtonRectangle = new Rect (this.backButtonRectangle.right , 0 , Screen.width/6 , Screen.height/8);
		this.inventoryButtonRectangle = new Rect (this.storeButtonRectangle.right , 0, Screen.width/6 , Screen.height/8);
		this.equipmentButtonRectangle = new Rect (this.inventoryButtonRectangle.right , 0, Screen.width/6 , Screen.height/8);
		this.mapButtonRectangle = new Rect (this.equipmentButtonRectangle.right , 0, Screen.width/6 , Screen.height/8);
		this.menuButtonRectangle = new Rect (this.mapButtonRectangle.right , 0, Screen.width/6 , Screen.height/8);
		
		
		// Compared as a string against "Italian" and "English"; any other language gets the
		// English labels.
		languageDetected = Application.systemLanguage.ToString();	
		
		var _switch2 = languageDetected;
		if (object.Equals(_switch2,"Italian")) {
			
			languageSelector = 0;
			
			backText = "INDIETRO";
			
			storeText = "NEGOZIO";
			
			inventoryText = "INVENTARIO";
			
			equipmentText = "ARMI";
			
			mapText = "MAPPA";
			
			menuText = "MENU";
			
		} else if (object.Equals(_switch2,"English")) {
			
			languageSelector = 1;
			
			backText = "BACK";
			
			storeText = "STORE";
			
			inventoryText = "INVENTORY";
			
			equipmentText = "EQUIPMENT";
			
			mapText = "MAP";
			
			menuText = "MENU";
			
		} else {
			
			
			
			languageSelector = 1;
			
			backText = "BACK";
			
			storeText = "STORE";
			
			inventoryText = "INVENTORY";
			
			equipmentText = "EQUIPMENT";
			
			mapText = "MAP";
			
			menuText = "MENU";
			
		}
	}
	
	
	
	public  virtual void  OpenMenu (){
		
		this.menuBarIsVisible = true;
	}



	public  virtual void  CloseMenu (){
		
		this.menuBarIsVisible = false;
		
	}



	public  virtual void  EnableButtons (){
		
		this.disableButtons = false;
		
	}
	
	
	public  virtual void  DisableButtons (){
		
		this.disableButtons = true;
		
	}
	
	public  virtual void  OnGUI (){
		
		// Nothing is drawn or clickable unless the bar is open and buttons are not disabled, so
		// DisableButtons hides the whole bar, not just its input.
		if(menuBarIsVisible && !disableButtons){
			
			GUI.skin = menuSkin;
			
			// Each button draws its texture first and then a GUI.Button on the same rectangle, so
			// the button is drawn over the texture.
			GUI.DrawTexture(backButtonRectangle, backButtonTexture);
			if(GUI.Button(backButtonRectangle, backText)){
				// Back closes the bar and sends ShowInventory false, which WindowsMenuManager
				// turns into deselection and closing of the inventory panels. It does not call
				// SelectButton, so the highlight stays as it was.
				NotificationCenter.DefaultCenter().PostNotification(this, "CloseMenu");
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowInventory", false);
			}
			
			GUI.DrawTexture(storeButtonRectangle, storeButtonTexture);
			if(GUI.Button(storeButtonRectangle, storeText)){
				// Each section button highlights itself through SelectButton and then posts its
				// Show message; these buttons post only true.
				SelectButton(1);
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowStore", true);
			}
			
			GUI.DrawTexture(inventoryButtonRectangle, inventoryButtonTexture);
			if(GUI.Button(inventoryButtonRectangle, inventoryText)){
				SelectButton(2);
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowInventory", true);
			}
			
			GUI.DrawTexture(equipmentButtonRectangle, equipmentButtonTexture);
			if(GUI.Button(equipmentButtonRectangle, equipmentText)){
				SelectButton(3);
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowEquipment", true);
			}
			
			GUI.DrawTexture(mapButtonRectangle, mapButtonTexture);
			if(GUI.Button(mapButtonRectangle, mapText)){
				SelectButton(4);
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowMap", true);
			}
			
			GUI.DrawTexture(menuButtonRectangle, menuButtonTexture);
			if(GUI.Button(menuButtonRectangle, menuText)){
				SelectButton(5);
				NotificationCenter.DefaultCenter().PostNotification(this, "ShowPauseMenu", true);
			}
		}
	}
	
	
	// Only the selected button, 1 to 5 from STORE to MENU, takes its ON texture.
	public  virtual void  SelectButton ( int button  ){
		
		// Example: SelectButton(3) sets only equipmentBackgroundEnabled. A value outside 1 to 5
		// clears all five, and the back button is not affected.
		storeBackgroundEnabled = button == 1;
		inventoryBackgroundEnabled = button == 2;
		equipmentBackgroundEnabled = button == 3;
		mapBackgroundEnabled = button == 4;
		menukBackgroundEnabled = button == 5;
		
		storeButtonTexture = storeBackgroundEnabled ? storeButtonTextureON : storeButtonTextureOFF;
		inventoryButtonTexture = inventoryBackgroundEnabled ? inventoryButtonTextureON : inventoryButtonTextureOFF;
		equipmentButtonTexture = equipmentBackgroundEnabled ? equipmentButtonTextureON : equipmentButtonTextureOFF;
		mapButtonTexture = mapBackgroundEnabled ? mapButtonTextureON : mapButtonTextureOFF;
		menuButtonTexture = menukBackgroundEnabled ? menuButtonTextureON : menuButtonTextureOFF;
	}
	
	public	virtual void  Main (){}
}
