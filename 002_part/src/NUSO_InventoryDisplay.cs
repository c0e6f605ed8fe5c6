/*
 * Draws a second immediate-mode GUI inventory window with two columns, opened and closed by a
 * NotificationCenter message. Awake registers the observer, reads the scale pair from a
 * GlobalAspectRatioGuiManager_J found by tag, and builds the window and two slot rectangles from
 * the inspector values. OnGUI applies a design-resolution matrix, draws the window through
 * DisplayInventoryWindow, and overlays a button that posts "DeselectAllOnExit" and shows a
 * description. Owned items with itemTipology below 3 go in the left column and the rest go in the
 * right, each with an icon and a name in the detected language.
 */
using UnityEngine;

	[System.Serializable]
public class NUSO_InventoryDisplay : MonoBehaviour
{	
	//-------------------------------
	//aspect ratio managment
	//scale value 
	private float scaledWidth;
	private float scaledHeight;
	public float originalWidth=960;	// the base resolution we are designing the GUI around.
	public float originalHeight=640;
	/// <summary>
	/// Fixed at 100: layout fields are hundredths of the scale pair, so rectX 20 with scaledWidth
	/// 10 gives 2.
	/// </summary>
	private float percent=100;
	private Vector3 scale;
	
	/// <summary>
	/// Rows scanned; only items whose itemTipology casts to an int below this count are drawn.
	/// </summary>
	public int numberOfItems = 6;
	public GUISkin invSkin;
	public GUISkin invSkinSource;
	
	//Bool
	private bool displayNUSO_Inventory= false;
	
	public NUSO_Inventory NUSO_Inventory;
	public SelectionBarMenu menu_SelectionBar;
	
	//Boundaries and Rectangle
	private Rect windowRect; 
	private Texture texture;
	
	private Rect rectangle1;
	
	private Rect rectangle2;
	
	private Rect rectangle3;	
	
	//need an offsetRect ut can't update automatically
	private int OffsetRectangleX=0;	
	/// <summary>
	/// Running y of the left column. It is stored as an int, so each scaled step loses its
	/// fraction: a step of 6.5 adds 6.
	/// </summary>
	private int OffsetRectangleY=0;
	/// <summary>
	/// Running y of the right column; it only starts advancing after row 3, so that column also
	/// begins at the top.
	/// </summary>
	private int OffsetRectangle2Y=0;
	public float windowRectX = 420;
    public float windowRectY = 100;
	public float windowRectWidth = 100;
	public float windowRectHeight = 400;
	public float rectX=20;
	public float rectY;
	public float rectWidth = 45;
	public float rectHeight = 45;
	public float offsetFirstRectY = 15;
	public float offsetBetweenRectY = 65;
	public float offsetBetweenRectX = 25;
	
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
		// Only OpenCloseNUSO_Inventory is registered as an observer in Awake.
		NotificationCenter.DefaultCenter().AddObserver(this, "OpenCloseNUSO_Inventory");	
		
		// Throws if no object tagged UsefullScripts with this component exists when Awake runs.
		globalAspectRatioGuiManager_J =(GlobalAspectRatioGuiManager_J) GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent(typeof(GlobalAspectRatioGuiManager_J));
		Vector2 richiamoScriptAspectRatio=globalAspectRatioGuiManager_J.GetCorrectAspectRatio();
		scaledWidth=richiamoScriptAspectRatio.x;
		scaledHeight=richiamoScriptAspectRatio.y;
		
		windowRect= new Rect (windowRectX/percent*scaledWidth, windowRectY/percent*scaledHeight, windowRectWidth/percent*scaledWidth, windowRectHeight/percent*scaledHeight); 
		OffsetRectangleY=(int)(offsetFirstRectY/percent*scaledHeight);
		OffsetRectangle2Y=(int)(offsetFirstRectY/percent*scaledHeight);
		rectangle1= new Rect (rectX/percent*scaledWidth, rectY/percent*scaledHeight, rectWidth/percent*scaledWidth, rectHeight/percent*scaledHeight);		
		// The right slot is one slot width plus a gap to the right: (20 + 45 + 25)/100 *
		// scaledWidth gives 90 for scaledWidth 100, beside the 45-wide left slot at 20.
		rectangle2 = new Rect ((rectX/percent+rectWidth/percent+offsetBetweenRectX/percent)*scaledWidth, rectY/percent*scaledHeight, rectWidth/percent*scaledWidth, rectHeight/percent*scaledHeight);
		
		invSkin.GetStyle("Description").fontSize=invSkinSource.GetStyle("Description").fontSize;
		invSkin.label.fontSize=invSkinSource.label.fontSize;	
	}
	
	public void DisableNUSODescription()
	{enableDescription = false;}
	
	//------------------------------------------------------
	//OpenCloseNUSO_Inventory(): open and close the window that contains all the NUSO_Inventory's items
	//------------------------------------------------------
	public void OpenCloseNUSO_Inventory( Notification show)
	{
		object datos = show.data;
		// A bool payload is used as is; any other payload opens the window when non-null.
		if(datos is bool ? (bool)datos : datos != null)
		{displayNUSO_Inventory = true;}
		else
		{displayNUSO_Inventory = false;}
	}
	
	//------------------------------------------------------
	//OnGUI()
	//------------------------------------------------------
	public void OnGUI () 
	{  
		//------------------------------------------------------
		//set GUI style 
		//------------------------------------------------------
		GUI.skin = invSkin;
		scale.x = Screen.width/originalWidth;
		scale.y = Screen.height/originalHeight;
		scale.z = 1;
		Matrix4x4 tempMatrix = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale );
	
		//------------------------------------------------------
		//the inventory's window
		//------------------------------------------------------
		if(displayNUSO_Inventory)
		{
			// Id 1 keeps this window apart from the id-0 window of NUO_InventoryDisplay when both
			// are drawn in one pass.
			windowRect = GUI.Window(1, windowRect, DisplayInventoryWindow, "");	
			// A click on the window's rect posts DeselectAllOnExit and shows the description until
			// DisableNUSODescription clears enableDescription.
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
			// Shown only while the window is open; Italian gets the ITA text and every other
			// language gets the ENG text.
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
		for(int numItem=0; numItem<numberOfItems; numItem++)
		{
			// The left and right columns keep separate y counters so that each starts at the top.
			rectangle1.y=OffsetRectangleY;
			rectangle2.y=OffsetRectangle2Y;
			rectangle3.y=OffsetRectangleY;
										
		//------------------------------------------------------
		//to display elements present in the inventory
		//------------------------------------------------------
		for (int i=0; i<NUSO_Inventory.NUSO_items.Length; i++)
		{
			if(NUSO_Inventory.NUSO_items[i].numberOfItem>0 && (int)NUSO_Inventory.NUSO_items[i].itemTipology == numItem)
			{					
				// Column chosen by value: itemTipology 0 to 2 go left in rectangle1, 3 and up go
				// right in rectangle2. Only items with a positive count reach here.
				if((int)NUSO_Inventory.NUSO_items[i].itemTipology<3)//chance to fill the rectangle with the items
				{	
				GUI.DrawTexture (rectangle1, NUSO_Inventory.NUSO_items[i].icon);
				if(object.Equals(menu_SelectionBar.languageDetected, "Italian")){
				// The name label starts at the icon's corner, is twice its width, and uses the
				// skin's KeyName style.
				GUI.Label(new Rect(rectangle1.x, rectangle1.y, rectangle1.width*2, rectangle1.height), ""+ NUSO_Inventory.NUSO_items[i].nameITA, "KeyName");
				}
				else if (object.Equals(menu_SelectionBar.languageDetected, "English")){
				GUI.Label(new Rect(rectangle1.x, rectangle1.y, rectangle1.width*2, rectangle1.height), ""+ NUSO_Inventory.NUSO_items[i].nameENG, "KeyName");}
				else{
				GUI.Label(new Rect(rectangle1.x, rectangle1.y, rectangle1.width*2, rectangle1.height), ""+ NUSO_Inventory.NUSO_items[i].nameENG, "KeyName");}
				}
				else
				{
					GUI.DrawTexture (rectangle2, NUSO_Inventory.NUSO_items[i].icon);
					if(object.Equals(menu_SelectionBar.languageDetected, "Italian")){
					GUI.Label(new Rect(rectangle2.x, rectangle2.y, rectangle2.width*2, rectangle2.height), ""+ NUSO_Inventory.NUSO_items[i].nameITA, "KeyName");
					}
					else if (object.Equals(menu_SelectionBar.languageDetected, "English")){
					GUI.Label(new Rect(rectangle2.x, rectangle2.y, rectangle2.width*2, rectangle2.height), ""+ NUSO_Inventory.NUSO_items[i].nameENG, "KeyName");}
					else{
					GUI.Label(new Rect(rectangle2.x, rectangle2.y, rectangle2.width*2, rectangle2.height), ""+ NUSO_Inventory.NUSO_items[i].nameENG, "KeyName");}
				}
			}
		}		
		
			// The left counter moves on every row, including rows whose items all go right.
			OffsetRectangleY += (int)(offsetBetweenRectY/percent*scaledHeight);
			// Trace with six rows, start y0 and step d: rows 0 to 2 sit left at y0, y0+d and
			// y0+2d. The right counter only moves after rows 3 and up, so rows 3, 4 and 5 land at
			// y0, y0+d and y0+2d beside them.
			if (numItem>2)
			OffsetRectangle2Y += (int)(offsetBetweenRectY/percent*scaledHeight);
			
			// Both counters reset after the last row because OnGUI runs several times per frame
			// and the counters are fields; without the reset the columns would slide down on each
			// call.
			if(numItem==numberOfItems-1)
			{	OffsetRectangleY=(int)(offsetFirstRectY/percent*scaledHeight);
				OffsetRectangle2Y=(int)(offsetFirstRectY/percent*scaledHeight);}
		}	
    }
	
	public void Main()
	{
	}
}
