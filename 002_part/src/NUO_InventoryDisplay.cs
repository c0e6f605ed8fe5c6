/*
 * Draws an inventory window with Unity's immediate-mode GUI, opened and closed by
 * NotificationCenter messages. Awake registers the observers, reads a scale pair from a
 * GlobalAspectRatioGuiManager_J found by tag, and turns the inspector layout values into the
 * window and three slot rectangles. OnGUI sets the skin and a matrix that stretches the
 * originalWidth by originalHeight design to the screen, then draws the window. The window's
 * callback, DisplayInventoryWindow, draws one row per itemTipology value with up to three icon
 * copies per item. A button over the window posts "DeselectAllOnExit" and shows a description
 * label in the detected language.
 */
using UnityEngine;

	[System.Serializable]
public class NUO_InventoryDisplay : MonoBehaviour
{	
	//-----------------------------
	//aspect ratio managment
	//scale value 
	private float scaledWidth;
	private float scaledHeight;
	
	public float originalWidth=960;	// the base resolution we are designing the GUI around.
	public float originalHeight=640;
	/// <summary>
	/// Fixed at 100, so layout fields act as hundredths of the scale pair: rectangle1X 130 with
	/// scaledWidth 10 gives 130/100*10 = 13.
	/// </summary>
	private float percent=100;
	private Vector3 scale; 
	/// <summary>
	/// Number of rows DisplayInventoryWindow draws; row n shows items whose itemTipology casts to
	/// the int n, so items with a value at or above this count are never drawn.
	/// </summary>
	public int numberOfItems = 6;
	public GUISkin invSkin;
	public GUISkin invSkinSource;
	
	//Bool
 	private bool displayNUO_Inventory= false;
	public  NUO_Inventory NUO_Inventory;
	public SelectionBarMenu menu_SelectionBar;
	
	//Boundaries and Rectangle
	private Rect windowRect; 
	public float windowRectX;
    public float windowRectY = 100;
	public float windowRectWidth = 380;
	public float windowRectHeight = 350;
	
	private Texture texture;
	
	private Rect rectangle1;
	public float rectangle1X = 130;
    public float rectangle1Y = 100;
	public float rectangle1Width = 45;
	public float rectangle1Height = 45;
	
	private Rect rectangle2;
	public float rectangle2X = 230;
    public float rectangle2Y = 100;
	public float rectangle2Width = 45;
	public float rectangle2Height = 45;
	
	private Rect rectangle3;
	public float rectangle3X = 330;
    public float rectangle3Y = 100;
	public float rectangle3Width = 45;
	public float rectangle3Height = 45;
	
	//need an offsetRect ut can't update automatically
	private int OffsetRectangleX=0;	
	/// <summary>
	/// Running y of the current row inside the window, kept in a field across rows and reset after
	/// the last row.
	/// </summary>
	private float OffsetRectangleY;
	public float offsetY = 15;
	public float spaceBetweenRectangleY=55;
	
	//Keyused description rectangle
	public float descriptionRectangleX = 100;
    public float descriptionRectangleY = 100;
	public float descriptionRectangleWidth = 200;
	public float descriptionRectangleHeight = 100;
	
	//GUI disabling
	private bool enableDescription=false;
	
	public string NUO_DescriptionITA;
	public string NUO_DescriptionENG;
	
	//GlobalAspectRatioGuiManager_J
	private GlobalAspectRatioGuiManager_J globalAspectRatioGuiManager_J;
	
	//Awake
	public void Awake()
	{
		NotificationCenter.DefaultCenter().AddObserver(this, "OpenCloseNUO_Inventory");	
		NotificationCenter.DefaultCenter().AddObserver(this, "DisableNUODescription");
		
		// Needs an object tagged UsefullScripts with a GlobalAspectRatioGuiManager_J when Awake
		// runs; without it this line throws and none of the rectangles below are built.
		globalAspectRatioGuiManager_J =(GlobalAspectRatioGuiManager_J) GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent(typeof(GlobalAspectRatioGuiManager_J));
		Vector2 richiamoScriptAspectRatio=globalAspectRatioGuiManager_J.GetCorrectAspectRatio();
		scaledWidth=richiamoScriptAspectRatio.x;
		scaledHeight=richiamoScriptAspectRatio.y;
		
		windowRect= new Rect (windowRectX/percent*scaledWidth, windowRectY/percent*scaledHeight, windowRectWidth/percent*scaledWidth, windowRectHeight/percent*scaledHeight);
		OffsetRectangleY=offsetY/percent*scaledHeight;	
		rectangle1= new Rect (rectangle1X/percent*scaledWidth, rectangle1Y/percent*scaledHeight, rectangle1Width/percent*scaledWidth, rectangle1Height/percent*scaledHeight);
		rectangle2 = new Rect (rectangle2X/percent*scaledWidth, rectangle2Y/percent*scaledHeight, rectangle2Width/percent*scaledWidth, rectangle2Height/percent*scaledHeight);
		rectangle3 = new Rect (rectangle3X/percent*scaledWidth, rectangle3Y/percent*scaledHeight, rectangle3Width/percent*scaledWidth, rectangle3Height/percent*scaledHeight);
		
		// Copies the Description and label font sizes from invSkinSource onto invSkin, the skin
		// OnGUI actually uses.
		invSkin.GetStyle("Description").fontSize=invSkinSource.GetStyle("Description").fontSize;
		invSkin.label.fontSize=invSkinSource.label.fontSize;	
	}
	
	//------------------------------------------------------
	//OpenCloseNUO_Inventory(): open and close the window that contains all the NUO_Inventory's items
	//------------------------------------------------------
	public void OpenCloseNUO_Inventory( Notification show)
	{
		// A bool payload is used as is; any other payload opens the window when non-null, so null
		// closes it and a string opens it.
		object datos = show.data;
		if(datos is bool ? (bool)datos : datos != null)
		{displayNUO_Inventory = true;}
		else
		{displayNUO_Inventory = false;}
	}
	
	//------------------------------------------------------
	//DisableNUODescription(): to disable the NUO_Inventory's item description
	//------------------------------------------------------
	public void DisableNUODescription()
	{enableDescription = false;}
	
	//------------------------------------------------------
	//OnGUI()
	//------------------------------------------------------
	public void OnGUI () 
	{  
		//------------------------------------------------------
		//set GUI style 
		//------------------------------------------------------
		GUI.skin = invSkin;
		// Maps design pixels to screen pixels: a 1920x1280 screen with the 960x640 defaults gives
		// scale (2, 2), so every rect is drawn twice as large.
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		Matrix4x4 tempMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
	
		//------------------------------------------------------
		//the inventory's window
		//------------------------------------------------------
		if(displayNUO_Inventory)
		{
			// Window id 0 must differ from the id of any other GUI.Window drawn in the same pass;
			// the returned rect is stored back each call.
			windowRect = GUI.Window(0, windowRect, DisplayInventoryWindow, "");	
			// The button covers the window's rect, so a click there posts DeselectAllOnExit and
			// turns the description on until DisableNUODescription clears it.
			if(GUI.Button(windowRect, ""))
			{
				NotificationCenter.DefaultCenter().PostNotification(this, "DeselectAllOnExit");
				enableDescription = true;
			
			}
		
		//------------------------------------------------------
		//descriptionKeyUsed; the description is displayed if enableDescription = true
		//------------------------------------------------------
		if(enableDescription)
		{
			// Nested in the window check, so closing the window hides the description without
			// clearing enableDescription; any language but Italian gets the English text.
			if(object.Equals(menu_SelectionBar.languageDetected, "Italian")){
			GUI.Label(new Rect(descriptionRectangleX/percent*scaledWidth, descriptionRectangleY/percent*scaledHeight, descriptionRectangleWidth/percent*scaledWidth, descriptionRectangleHeight/percent*scaledHeight), NUO_DescriptionITA, "Description");
			}
			else if (object.Equals(menu_SelectionBar.languageDetected, "English"))
			{GUI.Label(new Rect(descriptionRectangleX/percent*scaledWidth, descriptionRectangleY/percent*scaledHeight, descriptionRectangleWidth/percent*scaledWidth, descriptionRectangleHeight/percent*scaledHeight), NUO_DescriptionENG, "Description");}
			else
			{GUI.Label(new Rect(descriptionRectangleX/percent*scaledWidth, descriptionRectangleY/percent*scaledHeight, descriptionRectangleWidth/percent*scaledWidth, descriptionRectangleHeight/percent*scaledHeight), NUO_DescriptionENG, "Description");}
		}			
		}		
	}
	
	//------------------------------------------------------
	//To display window and the items
	//------------------------------------------------------
	public void DisplayInventoryWindow (int windowID) 
    {
		// Each row scans the whole item array and keeps only items whose itemTipology equals the
		// row index.
		for(int numItem=0; numItem<numberOfItems; numItem++)
		{
			rectangle1.y=OffsetRectangleY;
			rectangle2.y=OffsetRectangleY;
			rectangle3.y=OffsetRectangleY;
			for (int i=0; i<NUO_Inventory.NUO_items.Length; i++)
			{
				if((int)NUO_Inventory.NUO_items[i].itemTipology == numItem)
				{
					if(object.Equals(menu_SelectionBar.languageDetected, "Italian")){
					// Category label sits left of rectangle1: with x 130 and width 45 it starts at
					// 130 - 67.5 = 62.5, is 67.5 wide, and drops by 45/2.8 ≈ 16. It is drawn even
					// when the item count is zero.
					GUI.Label(new Rect(rectangle1.x-(rectangle1.width+rectangle1.width/2), rectangle1.y+rectangle1.height/2.8f, rectangle1.width+rectangle1.width/2, rectangle1.height), "  " +  NUO_Inventory.NUO_items[i].itemTipologyITA);
					}
					else if (object.Equals(menu_SelectionBar.languageDetected, "English")){
					GUI.Label(new Rect(rectangle1.x-(rectangle1.width+rectangle1.width/2), rectangle1.y+rectangle1.height/2.8f, rectangle1.width+rectangle1.width/2, rectangle1.height), "  " +  NUO_Inventory.NUO_items[i].itemTipology);	
					}
					else{
					GUI.Label(new Rect(rectangle1.x-(rectangle1.width+rectangle1.width/2), rectangle1.y+rectangle1.height/2.8f, rectangle1.width+rectangle1.width/2, rectangle1.height), "  " +  NUO_Inventory.NUO_items[i].itemTipology);		
					}				
				}
				// The count sets how many slots are filled: 1 draws rectangle1, 2 adds rectangle2,
				// and 3 or more fill all three, so a count above three still shows three.
				if(NUO_Inventory.NUO_items[i].numberOfItem>0 && (int)NUO_Inventory.NUO_items[i].itemTipology == numItem)
				{				
						if(NUO_Inventory.NUO_items[i].numberOfItem>0)
						{GUI.DrawTexture (rectangle1, NUO_Inventory.NUO_items[i].icon);}
						if(NUO_Inventory.NUO_items[i].numberOfItem>1)
						{GUI.DrawTexture (rectangle2, NUO_Inventory.NUO_items[i].icon);}
						if(NUO_Inventory.NUO_items[i].numberOfItem>2)
						{GUI.DrawTexture (rectangle3, NUO_Inventory.NUO_items[i].icon);}					
				}
			}
			// With offsetY 15, spaceBetweenRectangleY 55 and scaledHeight 100, rows land at y 15,
			// 70, 125 and so on.
			OffsetRectangleY += spaceBetweenRectangleY/percent*scaledHeight;
		// The reset is needed because OnGUI, and with it this callback, runs several times per
		// frame; without it the rows would slide down on every call.
		if(numItem==numberOfItems-1)
		{OffsetRectangleY=offsetY/percent*scaledHeight;}
		}	
    }
	
	public void AdjustRectanglePosition(int index)
	{}
	
	public void Main()
	{}
}
