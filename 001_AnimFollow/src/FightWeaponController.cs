using UnityEngine;
using System.Collections;

/// <summary>
/// Draws the IMGUI weapon row and counter-attack prompts, hands the chosen weapon's damage and stun
/// to the current StairDismount, and uses up knives and melee resistance.
/// </summary>
public class FightWeaponController: MonoBehaviour
{	
	
	// we need this variables for dynamic interface resizing
	//=== do not modify ===
	private float originalWidth = 960f;  // well can be any square size
	private float originalHeight = 640f; // well can be any square size	
	private float scaledWidth;
	private float scaledHeight;	
	
	// you can use percent sign for precision editing position and size of our interface
	private float percent = 100f; // for example 100% ho scaling
	private Vector3 scale; // do not modify
	
	// language variables
	private string detectedLanguage;
	private string selectWeaponText_ITA = "modo di attacco";
	private string selectWeaponText_ENG = "attack mode";
	
	// button style
	public GUISkin buttonSkin;

	// data
	private CharacterEquipmentCheck characterEquipmentCheck;
	private MeleeWeaponResistanceSave meleeWeaponResistanceSave;
	private GameObject buttonShootModeEnable;
	public bool showButtons = false;
	private GameObject equipmentPage;
	
	//-- WEAPON --
	
	// stun variables
	public float fistStunTime = 15f;
	public float additionalStunTimeForHit = 1f;
	public float additionalStunTimeForCounterAttack = 2f;
	
	// damage variables
	public int[] fistDamage = new int[4];
	public int[] knifeDamage = new int[4];
	public int[] brickDamage = new int[4];
	public int[] plankDamage = new int[4];
	public int[] pipeDamage = new int[4];
	public int[] fireAxeDamage = new int[4];
	
	// background and graphic info
	public Texture backgroundWeaponSelectTexture;
	private Rect backgroundWeaponSelectRect;
	public float backgroundWeaponSelectRectX = 10f;
	public float backgroundWeaponSelectRectY = 10f;
	public float backgroundWeaponSelectRectWidth = 80f;
	public float backgroundWeaponSelectRectHeight = 90f;
	
	private Rect selectWeaponTextRect;
	private string selectWeaponText;

	private Rect fistWeaponSelectRect;
	public float fistWeaponSelectRectX = 25f;
	public float fistWeaponSelectRectY = 10f;
	public float fistWeaponSelectRectWidth = 20f;
	public float fistWeaponSelectRectHeight = 24f;
	
	private Rect knifeWeaponSelectRect;
	public float knifeWeaponSelectRectX = 25f;
	public float knifeWeaponSelectRectY = 37f;
	public float knifeWeaponSelectRectWidth = 20f;
	public float knifeWeaponSelectRectHeight = 24f;

	private Rect meleeWeaponSelectRect;
	public float meleeWeaponSelectRectX = 25f;
	public float meleeWeaponSelectRectY = 64f;
	public float meleeWeaponSelectRectWidth = 20f;
	public float meleeWeaponSelectRectHeight = 24f;

	// swipe and swipe directions
	private bool showSwipeDirectionForCounterAttack = false;
	private int swipeDirectionID;
	private bool showFinishHimText = false;
	
	private CreateItemManager createItemManager;//Storytelling
	private PlayerLevelManager playerLevelManager;//Storytelling
	private int fistLevel;//Storytelling
	private int knifeLevel;//Storytelling
	private int brickLevel;//Storytelling
	private int plankLevel;//Storytelling
	private int pipeLevel;//Storytelling
	private int fireAxeLevel;//Storytelling
	//=== INTERFACE ===
	
	private Rect swipeRect;
	public float swipeRectX = 10f;
	public float swipeRectY = 35f;
	public float swipeRectWidth = 80f;
	public float swipeRectHeight = 30f;
	
	public Texture swipeTextureUP;
	public Texture swipeTextureDOWN;
	public Texture swipeTextureLEFT;
	public Texture swipeTextureRIGHT;
	public Texture swipeTextureUR;
	public Texture swipeTextureUL;
	public Texture swipeTextureDR;
	public Texture swipeTextureDL;
	
	public Texture swipeToAttackTexture;
	private bool showSwipeToAttackTexture;
	public Texture finishHimTexture;
	
	// link to our StairDismount (Combat system) who is gonna controll by us if next enemy which
	// he receives from the spawner is a billy or gangster, on different parts of the stairs we need
	// sometimes call one, sometimes call another enemy and in different moments we need send specific
	// attributes for communication between players and opposite force.
	private StairDismount stairDismount_ABS;
	
	// bring all functions from our GU manager (we need it for resizing your interface in case with 
	// other screen orientation)
	private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
	
	
	void Start() 
	{	
		showButtons = false;
		characterEquipmentCheck = GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent<CharacterEquipmentCheck>();
		equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		meleeWeaponResistanceSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>();
		buttonShootModeEnable = GameObject.Find("ButtonShootModeEnable");
		createItemManager = GameObject.FindGameObjectWithTag("CreateItemManager").GetComponent<CreateItemManager>();
		playerLevelManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLevelManager>();
		// Levels index the 4-slot damage arrays, so each must stay 0..3 or the button press throws
		// IndexOutOfRangeException.
		fistLevel = playerLevelManager.playerLevel;
		knifeLevel = playerLevelManager.playerLevel;
		// weaponLevels slots 3..6 follow the melee IDs used below: 3 is the brick and 6 is the
		// fire axe.
		brickLevel = createItemManager.weaponLevels[3];
		plankLevel = createItemManager.weaponLevels[4];
		pipeLevel = createItemManager.weaponLevels[5];
		fireAxeLevel = createItemManager.weaponLevels[6];
		
		//--------------------------------------------------------------------------------------
		//find the script GlobalAspectRatioGuiManager etc.
		globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
		
		// Rects are built once here from this size. Positions scale X by width and Y by height,
		// but both button sides use scaledHeight, so a button keeps its shape at any aspect: 20%
		// of 640 gives 128 for both width and height.
		Vector2 result = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
		scaledWidth = result.x;
		scaledHeight = result.y;
		
		//--------------------------------------------------------------------------------------		
		//language
		detectedLanguage = Application.systemLanguage.ToString();
		
		//--------------------------------------------------------------------------------------	
		// we need this Rects for our Fight Weapon String
		backgroundWeaponSelectRect = new Rect(backgroundWeaponSelectRectX/percent*scaledWidth, backgroundWeaponSelectRectY/percent*scaledHeight, (backgroundWeaponSelectRectWidth/percent)*scaledHeight, (backgroundWeaponSelectRectHeight/percent)*scaledHeight);
		// Only the top-left corner is set, shared with the background; the size is zero.
		selectWeaponTextRect = new Rect(backgroundWeaponSelectRectX/percent*scaledWidth, backgroundWeaponSelectRectY/percent*scaledHeight, 0f, 0f);
		fistWeaponSelectRect = new Rect(fistWeaponSelectRectX/percent*scaledWidth, fistWeaponSelectRectY/percent*scaledHeight, (fistWeaponSelectRectWidth/percent)*scaledHeight, (fistWeaponSelectRectHeight/percent)*scaledHeight);
		knifeWeaponSelectRect = new Rect(knifeWeaponSelectRectX/percent*scaledWidth, knifeWeaponSelectRectY/percent*scaledHeight, (knifeWeaponSelectRectWidth/percent)*scaledHeight, (knifeWeaponSelectRectHeight/percent)*scaledHeight);
		meleeWeaponSelectRect = new Rect(meleeWeaponSelectRectX/percent*scaledWidth, meleeWeaponSelectRectY/percent*scaledHeight, (meleeWeaponSelectRectWidth/percent)*scaledHeight, (meleeWeaponSelectRectHeight/percent)*scaledHeight);
		
		// we need this Rect for our Counter Attack swipe keyboard
		swipeRect = new Rect(swipeRectX/percent*scaledWidth, swipeRectY/percent*scaledHeight, (swipeRectWidth/percent)*scaledHeight, (swipeRectHeight/percent)*scaledHeight);
		
		// detect and set correct language
		if (detectedLanguage == "Italian")
		{
			selectWeaponText = selectWeaponText_ITA;
		}
		else
		{
			selectWeaponText = selectWeaponText_ENG;
		}
	}
	
	// ==================================
	// Draw weapon selection and swipe textures
	// ==================================
	void OnGUI()
	{	
		// set custom GU skin
		GUI.skin = buttonSkin;
	
		//ONGUI the scale function.
		// Compute a scale matrix
		scale.x = Screen.width / originalWidth;
		// Recomputed every OnGUI against the 960x640 reference, e.g. a 1920x1080 screen gives 2 x
		// 1.6875.
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		// Save the current matrix
		Matrix4x4 svMat = GUI.matrix;
		// Substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		
		// Lower depth draws on top, so this orders the row against other OnGUI scripts.
		GUI.depth = 11;
		
		if (showButtons == true)
		{		
			GUI.DrawTexture(backgroundWeaponSelectRect, backgroundWeaponSelectTexture);
			// fightmode
			GUI.Button(selectWeaponTextRect, selectWeaponText, "SelectWeapon");
		
			// draw buttons
			// fists
			if (GUI.Button(fistWeaponSelectRect, "∞", "StunButtonON"))
			{
				// show request for swipe the screan
				StartCoroutine(ShowSwipeToAttackTimed());
				
				// send fight string with damage data
				FightWeaponSelected(2, fistDamage[fistLevel], fistStunTime, false);
			}
			
			// knife
			if (characterEquipmentCheck.knivesNumberInInventory > 0)
			{
				// The label shows the knives left.
				if (GUI.Button(knifeWeaponSelectRect, characterEquipmentCheck.knivesNumberInInventory.ToString(), "KillButtonON"))
				{
					// show request for swipe the screan
					StartCoroutine(ShowSwipeToAttackTimed());
					
					// send fight string with damage data
					FightWeaponSelected(1, knifeDamage[knifeLevel], 0f, true);
					
					// remove knife from inventory and from inventory page
					characterEquipmentCheck.knivesNumberInInventory--;			
					equipmentPage.SendMessage("OneKnifeUsed");
				}
			}
			else
			{
				// disabled knife button
				if (GUI.Button(knifeWeaponSelectRect, characterEquipmentCheck.knivesNumberInInventory.ToString(), "KillButtonOFF"))
				{}		
			}
			
			// melee weapons
			if (characterEquipmentCheck.meleeIDWeaponEquipped == 3 || characterEquipmentCheck.meleeIDWeaponEquipped == 6)
			{
				// Only melee IDs 3 and 6 get an active button; any other ID, including 0 for none,
				// falls to the disabled button. The label is the remaining resistance, read by
				// weapon ID.
				if (GUI.Button(meleeWeaponSelectRect, meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped].ToString(), "MeleeButtonON"))
				{
					// show request for a swipe of a screan
					StartCoroutine(ShowSwipeToAttackTimed());
					
					// send fight string with damage data - brick
					if (characterEquipmentCheck.meleeIDWeaponEquipped == 3)
					{
						// The brick does not kill on the last hit; its stun time comes from the
						// save, read by weapon ID.
						FightWeaponSelected(characterEquipmentCheck.meleeIDWeaponEquipped, brickDamage[brickLevel], meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[characterEquipmentCheck.meleeIDWeaponEquipped], false);
					}	
					// send fight string with damage data - fire axe
					else if (characterEquipmentCheck.meleeIDWeaponEquipped == 6)
					{
						// The fire axe kills on the last hit.
						FightWeaponSelected(characterEquipmentCheck.meleeIDWeaponEquipped, fireAxeDamage[fireAxeLevel], meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[characterEquipmentCheck.meleeIDWeaponEquipped], true);
					}
					
					// remove melee resistance if needed
					if (meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] - 1 == 0)
					{
						// remove weapon
						meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] = 0;						
						// This use took the last resistance point. The messages below still read
						// meleeIDWeaponEquipped, so the ID is cleared only after them.
						buttonShootModeEnable.SendMessage("MeleeWeaponBroken");
						
						//remove it in the equipment page inventory				
						equipmentPage.SendMessageUpwards("RemoveMeleeWeapon");
						equipmentPage.SendMessageUpwards("RemoveItemContentID", characterEquipmentCheck.meleeIDWeaponEquipped);
						
						// set id to null for disable all events connected with this melee weapon
						characterEquipmentCheck.meleeIDWeaponEquipped = 0;
					}
					else
					{
						// decrement resistance
						meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped]--;
						// With e.g. 2 before this hit, 1 is left now, and the refresh sends the
						// "finishing" warning.
						RefreshMeleeIcon();
					}
				}
			}
			else
			{
				// disabled melee button
				if (GUI.Button(meleeWeaponSelectRect, "0", "MeleeButtonOFF"))
				{}
			}
		}
		
		// counter attack system
		if (showSwipeDirectionForCounterAttack == true)
		{		
			// IDs 0..7 map to the eight arrows; any other value draws nothing.
			switch (swipeDirectionID)
			{
			// UP
			case 0:
			{
				GUI.DrawTexture(swipeRect, swipeTextureUP);
			}
			break;	
			// DOWN
			case 1:
			{
				GUI.DrawTexture(swipeRect, swipeTextureDOWN);
			}
			break;	
			// LEFT
			case 2:
			{
				GUI.DrawTexture(swipeRect, swipeTextureLEFT);
			}
			break;	
			// RIGHT
			case 3:
			{
				GUI.DrawTexture(swipeRect, swipeTextureRIGHT);
			}
			break;	
			// UPLEFT
			case 4:
			{
				GUI.DrawTexture(swipeRect, swipeTextureUL);
			}
			break;	
			// UPRIGHT
			case 5:
			{
				GUI.DrawTexture(swipeRect, swipeTextureUR);
			}
			break;	
			// DOWNLEFT
			case 6:
			{
				GUI.DrawTexture(swipeRect, swipeTextureDL);
			}
			break;	
			// DOWNRIGHT
			case 7:
			{
				GUI.DrawTexture(swipeRect, swipeTextureDR);
			}
			break;
			}
		}
		
		// finish him text
		if (showFinishHimText == true)
		{
			// The finish text and the swipe prompt share swipeRect with the arrow; whatever draws
			// later covers the earlier ones.
			GUI.DrawTexture(swipeRect, finishHimTexture);
		}
		
		
		if (showSwipeToAttackTexture == true)
		{
			GUI.DrawTexture(swipeRect, swipeToAttackTexture);
		}
	}
	
	//-----------------------------------------------------------------------------------------------------------
	// show swipe simbol or close enounter in danger simbol
	IEnumerator ShowSwipeToAttackTimed()
	{
		// Four 0.25 s on/off blinks, 2 s in all. A second call while one is running toggles the
		// same flag alongside it.
		showSwipeToAttackTexture = true;
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = false;
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = true;
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = false;		
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = true;
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = false;
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = true;		
		yield return new WaitForSeconds(0.25f);
		showSwipeToAttackTexture = false;
	}
	
	// show select swipe direction
	public void ShowSwipeDirection(int _swipeDirectionID)
	{	
		swipeDirectionID = _swipeDirectionID;
		
		// Each call opens its own counter-attack window.
		StartCoroutine(TimedSwipeDirectionShowing());
	}
	
	public void ShowFinishHimText(bool _show)
	{	
		showFinishHimText = _show;
	}
	
	IEnumerator TimedSwipeDirectionShowing()
	{	
		// After 0.05 s the arrow shows and the counter window opens for 0.1 s. hasCounterAttacked
		// is reset so StairDismount must set it within that window, or the window closes as a
		// miss. stairDismount_ABS has to be set through SetStairDismountForThisFight first.
		yield return new WaitForSeconds(0.05f);
		
		showSwipeDirectionForCounterAttack = true;		
		stairDismount_ABS.canCounterAttack = true;
		stairDismount_ABS.hasCounterAttacked = false;
		
		yield return new WaitForSeconds(0.1f);
		showSwipeDirectionForCounterAttack = false;
		
		if (stairDismount_ABS.hasCounterAttacked == false)
		{
			stairDismount_ABS.canCounterAttack = false;
			stairDismount_ABS.PlayerMissedACounterAttack();
		}		
	}
	
	// set our Stair
	public void SetStairDismountForThisFight(StairDismount _stairDismount)
	{
		stairDismount_ABS = _stairDismount;
	}
	
	// show fight selection
	public void ShowWeaponSelection(bool _show)
	{
		showButtons = _show;
	}
	
	
	// pass the selected weapon data to the fight
	public void FightWeaponSelected(int _selectedWeapon, int _damageAmount, float _stunWaitTime, bool _killEnemyWithLastHit)
	{
		// The row hides first, so one press selects once, even when no StairDismount is set.
		ShowWeaponSelection(false);
		// Unity's bool test is false for both null and destroyed objects.
		if (stairDismount_ABS)
		{
			stairDismount_ABS.WeaponSelected(_selectedWeapon, _damageAmount, _stunWaitTime, _killEnemyWithLastHit);
		}
	}
	
	// set fistfight via additional script
	public void SetFistFightWeapon()
	{
		// Sends the same fist data as the button, but keeps the row shown and starts no prompt.
		if (stairDismount_ABS)
		{
			stairDismount_ABS.WeaponSelected(2, fistDamage[fistLevel], fistStunTime, false);
		}
	}
	
	// refresh melee icon
	public void RefreshMeleeIcon()
	{
		// ID 0 means no melee weapon, so the resistance array is read only for a real ID.
		if (characterEquipmentCheck.meleeIDWeaponEquipped > 0 && meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] == 1)
		{
			buttonShootModeEnable.SendMessage("MeleeResistanceIsFinishing");
		}
	}
}
