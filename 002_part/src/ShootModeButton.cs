using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(GUITexture))] 

public class ShootModeButton : MonoBehaviour 
{
	private int 		touchCount;
	[System.NonSerialized] public static bool 		inventoryActive											= false;
	
	//buttons scale
	private float 		scaledWidth;
	private float 		scaledHeight;
	
	//animator
	public Animator 				anim;
	
	//image assets
	public Texture[] 				textureVector;
	
	private int 				previousLocomotionMode								= 2;
	private int 				locomotionMode								= 2;
	
	//most important menu page that contains all the equipment
	private GameObject 		equipmentPage;
	
	//character script on top of the menu page
	private Character 		characterEquipment;
	
	//aimMode
	public bool 				aimModeEnabled;
	
	//melee
	private bool 		meleeWeaponActive											= false;
	private bool 		meleeAttackAnimation											= false;

	//weapon
	private GunM9 		GunM9_Script;
	private Shotgun 		Shotgun_Script;
	
	//locomotion mode button
	private LocomotionModeButton 		locomotionModeButton;
	
	//fire action button
	public FireButton					fireButton;
	
	//crosshair
	public CrosshairGUI					crosshairGUI;
	
	//melee resistance
	private bool 				meleeResistanceIsOne											= false;
	private bool 				resetMeleeResistance											= true;
	private int 				meleeResistanceIndex;
	private float 				meleeResistanceTimer;
	private float 				meleeResistanceWaitTime												= 0.5f;
	
	public bool					isCrouchedUnderSomethig;
	public DistractionAttackButton	distractionAttackButton;
	public ThrowMeleeButton			throwMeleeButton;
	public GameObject				weaponButtonManager;
	
//*************************************************************************************
//			AWAKE
	public void Awake()
	{
		equipmentPage						= GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		characterEquipment					= equipmentPage.GetComponent<Character>();
		
		locomotionModeButton				= GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>();
		
		GunM9_Script						= GameObject.Find("GO_GunM9").GetComponent<GunM9>();
		Shotgun_Script						= GameObject.Find("GO_Shotgun").GetComponent<Shotgun>();
		
		anim								= GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		
		// scale the buttons according to the device resolution
		float baseWidth														= 960;
		float baseHeigth														= 640;
		
		float _width														= Screen.width;
		float _height														= Screen.height;
		
		// Set in every branch but never read afterwards in this method.
		int _resolutionIndex												= 1;
		
		// Width/height ratio picks the design resolution; e.g. 1136x640 gives 1.775, so 960x540 is
		// used and scaledHeight is 640/540 ≈ 1.185. A ratio outside every band, or exactly on 1.4,
		// 1.6 or 1.8, keeps 960x640.
		if(_width/_height > 1.2f && _width/_height < 1.4f)
		{
			baseWidth							= 960;
			baseHeigth							= 720;
			
			_resolutionIndex					= 0;
		}
		else if(_width/_height > 1.4f && _width/_height < 1.6f)
		{
			baseWidth							= 960;
			baseHeigth							= 640;
			
			_resolutionIndex					= 1;
		}
		else if(_width/_height > 1.6f && _width/_height < 1.8f)
		{
			baseWidth							= 960;
			baseHeigth							= 540;
			
			_resolutionIndex					= 2;
		}
		
		scaledWidth								= _width/baseWidth;
		scaledHeight							= _height/baseHeigth;
		
		//set position
		
		//a Vector2 to store all the modifications to the position
		Vector2 pos			= new Vector2(GetComponent<GUITexture>().pixelInset.x, GetComponent<GUITexture>().pixelInset.y);
		
		//reset the position to its value 
		pos.x						= Screen.width-pos.x*scaledHeight;																				//for some reason works only with height (test full screen and black bars)
		// pixelInset returns a copy, so each change is made on a local Rect and assigned back.
		Rect _insetX							= GetComponent<GUITexture>().pixelInset;
		_insetX.x								= pos.x;
		GetComponent<GUITexture>().pixelInset	= _insetX;													//final position
		pos.y						= pos.y*scaledHeight;
		Rect _insetY							= GetComponent<GUITexture>().pixelInset;
		_insetY.y								= pos.y;
		GetComponent<GUITexture>().pixelInset	= _insetY;													//final position
		
		
		//scale buttons according to screen resolution
		float sizeX 								= GetComponent<GUITexture>().pixelInset.width * scaledHeight;										//for some reason works only with height (test full screen and black bars)
		Rect _insetWidth								= GetComponent<GUITexture>().pixelInset;
		_insetWidth.width								= sizeX;
		GetComponent<GUITexture>().pixelInset		= _insetWidth;
		
		// Must run after the width write, since it rereads pixelInset and would otherwise drop the
		// new width.
		float sizeY 								= GetComponent<GUITexture>().pixelInset.height * scaledHeight;
		Rect _insetHeight								= GetComponent<GUITexture>().pixelInset;
		_insetHeight.height								= sizeY;
		GetComponent<GUITexture>().pixelInset		= _insetHeight;
				
	}
	
//*************************************************************************************
//			UPDATE
	public void Update () 
	{
		int i 			= 0;
		// Every touch that began on the button this frame toggles once, so two fingers landing
		// together toggle twice.
		while(i < Input.touchCount)
		{
			Touch _touch = Input.GetTouch(i);
			if(_touch.phase == TouchPhase.Began)
			{
				if(GetComponent<GUITexture>().HitTest (_touch.position) && isCrouchedUnderSomethig == false)
				{
					if(aimModeEnabled == false)
					{
						weaponButtonManager.SendMessage("ForceToFireWeaponMode", true);	//from the weaponButtonManager use this in Character Update
						locomotionModeButton.SetLocomotionTexture(1);							//set to T pose
						// With no weapon in slot 0 the locomotion texture and weapon mode have
						// already changed, yet aim mode stays off.
						if(characterEquipment.ArmorSlot[0] != null)
						{
							int _locomotionModeAppoggio				= anim.GetInteger("LocomotionModeSelector");
							//If _locomotionModeAppoggio < 4 is not a shoot mode, but when you shot in something you remain with the second one.
							//When you exit from shoot mode the one to go back is the older locomotionMode.
							if(_locomotionModeAppoggio < 4)
								previousLocomotionMode				= _locomotionModeAppoggio;
							
							// Any weapon ID other than 1 takes the shotgun path, mode 5 and
							// textureVector[2]; textureVector needs at least three entries.
							if(characterEquipment.ArmorSlot[0].ID_Weapon == 1)								//Handgun
							{
								locomotionMode						= 4;
								anim.SetInteger("LocomotionModeSelector", locomotionMode); 
								
								GetComponent<GUITexture>().texture	= textureVector[1];
								
								GunM9_Script.EnableAimMode();
								
								crosshairGUI.SetCrossHairTexture(1);

								aimModeEnabled						= true;
							}
							else																			//Shotgun or Sniper (locomotion and animator are the same)
							{
								locomotionMode						= 5;
								anim.SetInteger("LocomotionModeSelector", locomotionMode); 
								
								GetComponent<GUITexture>().texture	= textureVector[2];
								
								Shotgun_Script.EnableAimMode();
							
								crosshairGUI.SetCrossHairTexture(2);
								
								aimModeEnabled						= true;
							}
						}
					}
					else
					{
						//disable shoot
						weaponButtonManager.SendMessage("ForceToFireWeaponMode", false);	//from the weaponButtonManager use this in Character Update
						
						//change icons to locomotion ones
						if(previousLocomotionMode == 1)
							locomotionModeButton.SetLocomotionTexture(0);
						else if(previousLocomotionMode>1 && previousLocomotionMode<4)
							locomotionModeButton.SetLocomotionTexture(1);
						
						locomotionMode						= previousLocomotionMode;
						anim.SetInteger("LocomotionModeSelector", locomotionMode); 
						
						//change texture to light texture
						GetComponent<GUITexture>().texture	= textureVector[0];
						
						// Both weapons are disabled since only aimModeEnabled records which one
						// was on, not the weapon.
						GunM9_Script.DisableAimMode();
					
						Shotgun_Script.DisableAimMode();
						
						aimModeEnabled						= false;
						
						//up to the player to call the Idle animation
					}
				}
			}
		
			i++;
		}
	}//End of Update()
	
	/// <summary>
	/// Entry from code rather than touch; does nothing while crouched under something or already
	/// aiming.
	/// </summary>
	public void ForceEnterInShootMode()
	{
		if(isCrouchedUnderSomethig == false && aimModeEnabled == false)
		{
			weaponButtonManager.SendMessage("ForceToFireWeaponMode", true);	//from the weaponButtonManager use this in Character Update
			locomotionModeButton.SetLocomotionTexture(1);							//set to T pose
			if(characterEquipment.ArmorSlot[0] != null)
			{
				// Unlike the touch path, this stores the mode without the below-4 check.
				previousLocomotionMode		= anim.GetInteger("LocomotionModeSelector");
				
				if(characterEquipment.ArmorSlot[0].ID_Weapon == 1)								//Handgun
				{
					locomotionMode						= 4;
					anim.SetInteger("LocomotionModeSelector", locomotionMode); 
					
					GetComponent<GUITexture>().texture	= textureVector[1];
					
					GunM9_Script.EnableAimMode();
					
					crosshairGUI.SetCrossHairTexture(1);

					aimModeEnabled						= true;
				}
				else																			//Shotgun or Sniper (locomotion and animator are the same)
				{
					locomotionMode						= 5;
					anim.SetInteger("LocomotionModeSelector", locomotionMode); 
					
					GetComponent<GUITexture>().texture	= textureVector[2];
					
					Shotgun_Script.EnableAimMode();
				
					crosshairGUI.SetCrossHairTexture(2);
					
					aimModeEnabled						= true;
				}
			}
		}
	}
	
	/// <summary>
	/// Leaves aim mode into the given mode and does not change previousLocomotionMode or the
	/// locomotion icon.
	/// </summary>
	public void ExitFromShootMode(int _locomotionMode)
	{
		weaponButtonManager.SendMessage("ForceToFireWeaponMode", false);	//from the weaponButtonManager use this in Character Update
	
		locomotionMode						= _locomotionMode;
		anim.SetInteger("LocomotionModeSelector", locomotionMode); 
		
		//change texture to light texture
		GetComponent<GUITexture>().texture	= textureVector[0];
		
		GunM9_Script.DisableAimMode();
	
		Shotgun_Script.DisableAimMode();
		
		aimModeEnabled						= false;
	
	}
	
	
	/// <summary>
	/// Returns the animator to previousLocomotionMode but leaves the locomotionMode field
	/// unchanged.
	/// </summary>
	public void ForceExitFromShootMode()
	{	
		weaponButtonManager.SendMessage("ForceToFireWeaponMode", false);	//from the weaponButtonManager use this in Character Update
		
			anim.SetInteger("LocomotionModeSelector", previousLocomotionMode); 
			
			//change texture to light texture
			GetComponent<GUITexture>().texture	= textureVector[0];
			
			GunM9_Script.DisableAimMode();
		
			Shotgun_Script.DisableAimMode();
		
		aimModeEnabled						= false;
		
		//up to the player to call the Idle animation
	}

	
	/// <summary>
	/// Same as ForceExitFromShootMode except it sends no message, for when the weapon button
	/// manager is the caller.
	/// </summary>
	public void ForceExitFromShootModeFromButtonManager()
	{	
			anim.SetInteger("LocomotionModeSelector", previousLocomotionMode); 
			
			//change texture to light texture
			GetComponent<GUITexture>().texture	= textureVector[0];
			
			GunM9_Script.DisableAimMode();
		
			Shotgun_Script.DisableAimMode();
		
		aimModeEnabled						= false;
		
		//up to the player to call the Idle animation
	}
	
	/// <summary>
	/// Leaves the animator's locomotion mode as it is and asks the weapon button manager to show
	/// the throw button; no receiver is required.
	/// </summary>
	public void ForceExitFromShootModeFromThrow()
	{
		GunM9_Script.DisableAimMode();
	
		Shotgun_Script.DisableAimMode();
	
		weaponButtonManager.SendMessage("ShowWeaponButtonForThrow", true, SendMessageOptions.DontRequireReceiver);
		
		aimModeEnabled						= false;
		
		//up to the player to call the Idle animation
	}



	
	public void EnableButton()
	{
		enabled									= true;
		GetComponent<GUITexture>().enabled		= true;
	}
	
	/// <summary>
	/// Turns off Update and the texture, so touches stop being read and the button is hidden.
	/// </summary>
	public void DisableButton()
	{
		enabled									= false;
		GetComponent<GUITexture>().enabled		= false;
	}
	
	/// <summary>
	/// Back to mode 2, the same start value the fields have.
	/// </summary>
	public void ResetAtStartLevel()
	{
		previousLocomotionMode					= 2;
	
		GetComponent<GUITexture>().texture	= textureVector[0];
		
		GunM9_Script.DisableAimMode();
	
		Shotgun_Script.DisableAimMode();
		
		aimModeEnabled						= false;
		
	}
	
	// Sent by FightWeaponController when the equipped melee weapon has one use left.
	public void MeleeResistanceIsFinishing()
	{
		meleeResistanceIsOne				= true;
	}
	
	// Sent by FightWeaponController when the equipped melee weapon breaks.
	public void MeleeWeaponBroken()
	{
		meleeResistanceIsOne				= false;
		resetMeleeResistance				= true;
	}
}
