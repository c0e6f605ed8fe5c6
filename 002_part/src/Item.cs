using System.Collections;

using System;

using UnityScript.Lang;


using System.Collections.Generic;

using Generics = System.Collections.Generic;

using Boo.Lang.Runtime;

using UnityEngine;

[System.Serializable]
[AddComponentMenu("Inventory/Items/Item")]
public partial class Item : MonoBehaviour
{
	// Custom inventory item, allows adding items to (via pick up) and
	// using them from (via DisplayInventory) an inventory.
	// ================== Add this script to every new created InventoryItem ==================================
	public int ID_Weapon;
	public int dialoguePickedObjectIconID = -1;
	// ======================= non necessario. serve solo per identificare tipo di oggetto... migliorabile ==========
	public Texture2D itemIcon;
	// icon displayed in the inventory GUI.
	public bool canGet = true;
	public string itemType;
	//  ================== Usati per usare antibottiglia.. va settato weaponTipology = WeaponTipology.Knife or whatever =============
	public WeaponTipology weaponTipology;
	// descrive  tipo di oggetto Target del curwasrpDesc GUI 
	// Unico campo modificabile a mano
	public string description;
	public string descriptionITA;
	public string descriptionENG;
	// =====================================================
	//  ================== Usati per attrezzi da corpo a corpo ===========
	public int meleeDurability;
	public float meleeStunDurationTime;
	// =====================================================
	public bool stackable;
	// True if this item is stackable in the inventory.
	public int maxStack = 20;
	// Max number of this items that can be combined into one inventory slot.
	public int stack = 1;
	// The number of this items combined into one inventory slot.
	// since all items can now pee displayed in the inventory, this bool is used to mark items that can only be used in the inventory.
	public bool isEquipment = true;
	// true if it is an item that can be equipped by the player in the equipment menu. e.g. weapons, amour
	public bool isAlsoWeapon;
	// if weapon it can be thrown i.e. distraction device
	public bool isDistractionEnabledafterDrop;
	private bool objectThrowed;
	public bool isDistractionDroppedAndNotEnabled;
	private float distractionTimer;
	public float distractionWaitTime = 5;
	public bool distractionIsWorking;
	private float distractionIsWorkingTimer;
	public float distractionIsWorkingWaitTime = 3;
	private AudioSource distractionAudio;
	// The effect script component.
	[System.NonSerialized]
	public static EquipmentEffect equipmentEffect;
	public Inventory playersinv;
	public bool equipFromSaveGame;
	private bool FPPickUpFound;
	private bool drawInventoryFullWrites;
	private float drawInventoryAlpha = 1;
	private float inventoryFullTimer;
	private float inventoryFullWaitTime = 3;
	private Rect inventoryFullRectangle;
	public Character character;
	private InventoryDisplay inventoryDisplay;
	private CharacterEquipmentCheck characterEquipmentCheck;
	private float scaledWidth;
	private float scaledHeight;
	public SphereCollider sphereCollider;
	private GameObject player;
	private float syncDistractionWithAnimationTimer;
	private float syncDistractionWithAnimationWaitTime = 0.35f;
	private GameObject throwPoint;
	private GameObject fireExplosionEffect;
	private GameObject instantiatedFireExplosionEffect;
	private MeshRenderer meshRenderer;
	private global::EquipmentInventoryContentSaveState inventoryContentForSave;
	private GameObject gameController;

	/// <summary>
	/// Every lookup here fails with an exception if its tagged object is missing from the scene.
	/// InitializeComponent repeats the same steps so PickUpItem can bind again when playersinv is
	/// still null.
	/// </summary>
	public virtual void Awake()
	{
		playersinv = (Inventory)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent(typeof(Inventory));
		inventoryContentForSave = (global::EquipmentInventoryContentSaveState)GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent("EquipmentInventoryContentSaveState");
		player = GameObject.FindGameObjectWithTag("Player");
		gameController = GameObject.FindGameObjectWithTag("GameController");
		throwPoint = GameObject.Find("ThrowPoint");
		inventoryDisplay = (InventoryDisplay)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("InventoryDisplay");
		character = (Character)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("Character");
		characterEquipmentCheck = (global::CharacterEquipmentCheck)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("CharacterEquipmentCheck");
		fireExplosionEffect = Resources.Load("Effects/Explosion_01_Little") as GameObject;
		meshRenderer = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		// equipmentEffect is static, so all items share it, and the last Item with an
		// EquipmentEffect to wake sets it.
		if ((bool)(EquipmentEffect)GetComponent(typeof(EquipmentEffect)))
		{
			equipmentEffect = (EquipmentEffect)GetComponent(typeof(EquipmentEffect));
		}
		// When a FirstPersonPickUp is on this object or a child, the three pick-up entry points
		// below do nothing and leave pick-up to that component.
		if ((FirstPersonPickUp)GetComponent(typeof(FirstPersonPickUp)) != null)
		{
			FPPickUpFound = true;
		}
		else
		{
			if ((FirstPersonPickUp)transform.GetComponentInChildren(typeof(FirstPersonPickUp)) != null)
			{
				FPPickUpFound = true;
			}
		}
	}

	public virtual void InitializeComponent()
	{
		playersinv = (Inventory)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent(typeof(Inventory));
		inventoryContentForSave = (global::EquipmentInventoryContentSaveState)GameObject.FindGameObjectWithTag("EquipInventoryContentForSave").GetComponent("EquipmentInventoryContentSaveState");
		player = GameObject.FindGameObjectWithTag("Player");
		gameController = GameObject.FindGameObjectWithTag("GameController");
		throwPoint = GameObject.Find("ThrowPoint");
		inventoryDisplay = (InventoryDisplay)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("InventoryDisplay");
		character = (Character)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("Character");
		characterEquipmentCheck = (global::CharacterEquipmentCheck)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("CharacterEquipmentCheck");
		fireExplosionEffect = Resources.Load("Effects/Explosion_01_Little") as GameObject;
		meshRenderer = (MeshRenderer)GetComponent(typeof(MeshRenderer));
		if ((bool)(EquipmentEffect)GetComponent(typeof(EquipmentEffect)))
		{
			equipmentEffect = (EquipmentEffect)GetComponent(typeof(EquipmentEffect));
		}
		if ((FirstPersonPickUp)GetComponent(typeof(FirstPersonPickUp)) != null)
		{
			FPPickUpFound = true;
		}
		else
		{
			if ((FirstPersonPickUp)transform.GetComponentInChildren(typeof(FirstPersonPickUp)) != null)
			{
				FPPickUpFound = true;
			}
		}
	}

	public virtual void Start()
	{
		// se distrazione accendi sistema di sfere per simulare suoni
		if (ID_Weapon == 7)
		{
			// Only ID 7 gets the sphere collider and audio source; the explosion in LateUpdate
			// uses both.
			sphereCollider = (SphereCollider)GetComponent(typeof(SphereCollider));
			distractionAudio = (AudioSource)GetComponent(typeof(AudioSource));
		}
		// sistema per posizionare finestra bottone utilizzo oggetto
		float maxSlider = 960;
		float heightValue = 640;
		float width = UnityEngine.Screen.width;
		float height = UnityEngine.Screen.height;
		int aspectRatioIndex = 1;
		// Reference height depends on the aspect band. Ratios on a boundary (1.4, 1.6), at 1.2 or
		// below, or at 1.8 and above keep 960x640. Example: 1024x768 is 1.333, so the reference is
		// 960x720 and both scales are about 1.067.
		if (width / height > 1.2f && width / height < 1.4f)
		{
			maxSlider = 960;
			heightValue = 720;
			aspectRatioIndex = 0;
		}
		else
		{
			if (width / height > 1.4f && width / height < 1.6f)
			{
				maxSlider = 960;
				heightValue = 640;
				aspectRatioIndex = 1;
			}
			else
			{
				if (width / height > 1.6f && width / height < 1.8f)
				{
					maxSlider = 960;
					heightValue = 540;
					aspectRatioIndex = 2;
				}
			}
		}
		scaledWidth = width / maxSlider;
		scaledHeight = height / heightValue;
		// With scales of 1.067 the message box is about 363, 0, 320, 85.
		inventoryFullRectangle = new Rect(340 * scaledWidth, 0 * scaledHeight, 300 * scaledWidth, 80 * scaledHeight);
	}

	public virtual void PickCreatedObject()
	{
		if (!FPPickUpFound)
		{
			PickUpItem();
			// Same as the other entry points, plus in-game audio 0.
			gameController.SendMessage("PlayInGameAudio", 0);
		}
	}

	public virtual void OnTouchBegan3D()
	{
		if (!FPPickUpFound)
		{
			PickUpItem();
		}
	}

	public virtual void InGamePickUp()
	{
		if (!FPPickUpFound)
		{
			PickUpItem();
		}
	}

	/// <summary>
	/// Nothing happens while canGet is false, which is how items already held refuse to be picked
	/// again.
	/// </summary>
	public virtual void PickUpItem()
	{
		if (playersinv == null)
		{
			InitializeComponent();
		}
		bool insertNewItem = true;
		var newStackItem = default(Item);
		// Check if needed to show message "picked 'item' Temporized"
		if (canGet)
		{
			// is this Item "ItemPickedUpDialogue"?
			if (Application.loadedLevelName != "TitleScreen"
			&& Application.loadedLevelName != "MainScreen")
			{
				// The picked-up dialogue is skipped on TitleScreen and MainScreen.
				gameController.SendMessage("ShowPickedObjectTemporizedDialogue", dialoguePickedObjectIconID, SendMessageOptions.DontRequireReceiver);
			}
			// PICK UP EQUIPMENT
			// == Check if stackable and if inventory already item ==
			if (stackable && playersinv)
			{
				newStackItem = null;
				int i = 0;
				Transform[] contents = playersinv.Contents;
				// Items match by GameObject name, so copies must keep the exact name. If several
				// matching stacks have room, the last one wins.
				for (int contentsLength = contents.Length; i < contentsLength; i++)
				{
					Transform _invItem = contents[i];
					if (_invItem.name == transform.name)
					{
						Item item = (Item)_invItem.GetComponent(typeof(Item));
						// we need to make sure we get the right item if we have the same items but when existsts one is full we need to get the other one
						if (item.stack < item.maxStack)
						{
							newStackItem = item;
						}
					}
				}
				if (newStackItem != null)
				{
					insertNewItem = false;
					// Destroy is deferred to the end of the frame, so the rest of this method
					// still runs on this object.
					newStackItem.stack++;
					// check which stackable useful item is it and increment right information for save game proccess
					if (ID_Weapon == 0)
					{
						inventoryContentForSave.knivesNumber++;
						characterEquipmentCheck.knivesNumberInInventory++;
					}
					if (ID_Weapon == 7)
					{
						// For ID 7, the save counters rise with the inventory stack.
						inventoryContentForSave.distraction7Number++;
						characterEquipmentCheck.AddOneDistraction7();
					}
					if (ID_Weapon == 8)
					{
						inventoryContentForSave.AddOneGunClip();
					}
					if (ID_Weapon == 9)
					{
						inventoryContentForSave.AddOneShotgunClip();
					}
					// destroy this object in the level
					Destroy(gameObject);
				}
				else
				{
					// No inventory stack has room. An ID 7 item can still go into equipped armor
					// slot 2. For IDs 8 and 9, the clip counter rises only when it is zero.
					insertNewItem = true;
					// check which stackable useful item is it and increment right information for save game proccess
					if (ID_Weapon == 7)
					{
						if (character.ArmorSlot[2] != null && character.ArmorSlot[2].stack < character.ArmorSlot[2].maxStack)
						{
							insertNewItem = false;
							newStackItem = character.ArmorSlot[2];
							newStackItem.stack++;
							inventoryContentForSave.distraction7Number++;
							characterEquipmentCheck.AddOneDistraction7();
							Destroy(gameObject);
						}
					}
					if (ID_Weapon == 8)
					{
						if (inventoryContentForSave.actualGunClips == 0)
						{
							inventoryContentForSave.AddOneGunClip();
						}
					}
					if (ID_Weapon == 9)
					{
						if (inventoryContentForSave.actualShotgunClips == 0)
						{
							inventoryContentForSave.AddOneShotgunClip();
						}
					}
				}
			}
			// not stackable
			var stackableDuplicatedObjectInEquipmentSlots = default(Item);
			bool preventDuplicatedObjectInEquipmentSlots = false;
			// prevent object full (no stack yet) not inserted in inventory if already specific weapon in slot (stackableDuplicatedObjectInEquipmentSlots = item)
			if (ID_Weapon == characterEquipmentCheck.fireWeaponIDWeaponEquipped
			|| ID_Weapon == characterEquipmentCheck.meleeIDWeaponEquipped)
			{
				// ID 0 is exempt, so it is not blocked by being equipped.
				if (ID_Weapon != 0)
				{
					preventDuplicatedObjectInEquipmentSlots = true;
					// when we have the disincantation tool equipped and we get one object of them we erase this one so we don't have 2 objects with the same ID in our character
					// but only 1 in the character (equip) and another one in the inventory
				}
			}
			// prevent an object of the same type ALREADY EQUIPPED inserted in inventory... useful object given by mistake by designer.
			int ii = 0;
			Transform[] inventoryContents = playersinv.Contents;
			for (int inventoryContentsLength = inventoryContents.Length; ii < inventoryContentsLength; ii++)
			{
				Transform _invItem = inventoryContents[ii];
				// Any inventory entry with the same name blocks insertion, unless a stackable item
				// found every matching stack full and needs a new slot.
				if (_invItem.name == transform.name && !(stackable && insertNewItem)) preventDuplicatedObjectInEquipmentSlots = true;
			}
			if (preventDuplicatedObjectInEquipmentSlots)
			{
				Destroy(gameObject);
			}
			else
			{
				if (playersinv == null)  InitializeComponent ();
				// A new slot is used only when no stack took the item and there is room below
				// MaxContent.
				if (insertNewItem && Extensions.get_length(playersinv.Contents) < playersinv.MaxContent)
				{
					playersinv.AddItem(transform, ID_Weapon);
					MoveMeToThePlayer(playersinv.itemHolderObject);
				}
				else
				{
					if (Extensions.get_length(playersinv.Contents) >= playersinv.MaxContent)
					{
						// Restoring from a saved game ignores the size cap once, then the flag is
						// cleared.
						if (equipFromSaveGame)
						{
							playersinv.AddItem(transform, ID_Weapon);
							MoveMeToThePlayer(playersinv.itemHolderObject);
							equipFromSaveGame = false;
						}
						else
						{
							// Starts the inventory-full message handled in LateUpdate.
							drawInventoryFullWrites = true;
						}
					}
				}
			}
		}
	}

	public virtual void MoveMeToThePlayer(Transform itemHolderObject)
	{
		// A hidden item is enabled, then a same-named clone is parked under the holder instead of
		// this object.
		if (gameObject.hideFlags == HideFlags.HideInHierarchy)
		{
			canGet = true;
			// Enable the gameObject that was dropped by the player.
			gameObject.SetActive(true);
			GameObject clone = ((GameObject)UnityEngine.Object.Instantiate(gameObject, gameObject.transform.position, Quaternion.identity));
			clone.name = gameObject.name;
			((Item)clone.GetComponent(typeof(Item))).MoveMeToThePlayerIfErrorOccourred();
		}
		else
		{
			// canGet goes false before parenting so the held item cannot be picked up again.
			canGet = false;
			transform.parent = itemHolderObject;
			transform.localPosition = Vector3.zero;
			gameObject.SetActive(false);
		}
		// Fill in the inventory list of items.
		inventoryDisplay.UpdateInventory();
	}

	public virtual void MoveMeToThePlayerIfErrorOccourred()
	{
		Inventory _playersinv;
		_playersinv = null;
		// Finds the inventory again rather than relying on playersinv.
		_playersinv = (Inventory)GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent(typeof(Inventory));
		canGet = false;
		transform.parent = _playersinv.itemHolderObject;
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(false);
	}

	public virtual void EraseItemFromInventory()
	{
		Destroy(gameObject);
	}

	public virtual void DropMeFromThePlayer(bool makeDuplicate)
	{
		if (!makeDuplicate)
		{
			GameObject go;
			go = null;
			// canGet and the distraction flag are set before Instantiate so the copy inherits
			// them. canGet is then turned off again on this object.
			canGet = true;
			isDistractionEnabledafterDrop = true;
			go = ((GameObject)UnityEngine.Object.Instantiate(gameObject, throwPoint.transform.position, throwPoint.transform.rotation));
			canGet = false;
			go.SetActive(true);
			go.transform.parent = null;
			go.name = gameObject.name;
			// Needs a Rigidbody on the item, or this throws.
			go.GetComponent<Rigidbody>().Sleep();
			distractionIsWorking = false;
			Destroy(gameObject);
		}
		else
		{
			GameObject go;
			go = null;
			canGet = true;
			isDistractionEnabledafterDrop = true;
			go = ((GameObject)UnityEngine.Object.Instantiate(gameObject, throwPoint.transform.position, throwPoint.transform.rotation));
			canGet = false;
			go.SetActive(true);
			go.transform.parent = null;
			go.name = gameObject.name;
			go.GetComponent<Rigidbody>().Sleep();
			// Instead of erasing selected object we don't touch it because is our only one distraction
			for (int i = 0; i < Extensions.get_length(inventoryDisplay.UpdatedList); i++)
			{
				Item item = (Item)inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
				if (item.ID_Weapon == 7)
				{
					character.UseItem(item, 0, true);
				}
			}
		}
	}

	public virtual void ExplodingDistractionThrowed(bool _isLastOne)
	{
		bool _last = true;
		// The last distraction destroys the held object. Otherwise one use is taken instead.
		if (_isLastOne == _last)
		{
			Destroy(gameObject);
		}
		else
		{
			for (int i = 0; i < Extensions.get_length(inventoryDisplay.UpdatedList); i++)
			{
				Item item = (Item)inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
				if (item.ID_Weapon == 7)
				{
					character.UseItem(item, 0, true);
				}
			}
		}
	}

	// ============ after throw object this method is called ==========
	public virtual void LateUpdate()
	{
		if (isDistractionEnabledafterDrop)
		{
			// per attivare effetto distrazione solo sull'oggetto throwed
			if (!objectThrowed)
			{
				// Sent once per thrown object. SendMessage reports an error if no component has
				// ThrowDistraction.
				SendMessage("ThrowDistraction");
				objectThrowed = true;
			}
			syncDistractionWithAnimationTimer += Time.deltaTime;
			distractionTimer += Time.deltaTime;
			// With defaults, the fuse runs 5 s, then the lure runs 3 s, so the object is gone
			// about 8 s after the drop.
			if (distractionTimer > distractionWaitTime)
			{
				// stop the bomb flying and start the explosion activating the distraction
				sphereCollider.enabled = true;
				meshRenderer.enabled = false;
				// make explosion temp object here
				instantiatedFireExplosionEffect = ((GameObject)UnityEngine.Object.Instantiate(fireExplosionEffect, transform.position, transform.rotation));
				distractionAudio.Play();
				distractionTimer = 0;
				distractionIsWorking = true;
				isDistractionEnabledafterDrop = false;
			}
		}
		else
		{
			distractionTimer = 0;
			isDistractionEnabledafterDrop = false;
		}
		// check if distraction working to count right timing
		if (distractionIsWorking)
		{
			distractionIsWorkingTimer += Time.deltaTime;
			if (distractionIsWorkingTimer > distractionIsWorkingWaitTime)
			{
				// Clearing the tag drops the object from tag searches before the deferred Destroy
				// takes effect.
				gameObject.tag = string.Empty;
				distractionIsWorkingTimer = 0;
				distractionIsWorking = false;
				Destroy(gameObject);
			}
		}
		else
		{
			distractionIsWorkingTimer = 0;
			distractionIsWorking = false;
		}
		if (drawInventoryFullWrites)
		{
			inventoryFullTimer += Time.deltaTime;
			if (inventoryFullTimer > inventoryFullWaitTime)
			{
				// After 3 s, alpha drops by 0.1 each frame, so the message ends after about ten
				// frames.
				drawInventoryAlpha -= 0.1f;
				if (drawInventoryAlpha < 0.1f)
				{
					drawInventoryFullWrites = false;
				}
			}
		}
		else
		{
			UnityEngine.Color guiColor = GUI.color;
			guiColor.a = drawInventoryAlpha;
			GUI.color = guiColor;
			inventoryFullTimer = 0;
		}
		if (Application.loadedLevelName == "MainScreen")
		{
			// On MainScreen, item bodies are put to sleep every frame.
			if ((bool)GetComponent<Rigidbody>())
			{
				GetComponent<Rigidbody>().Sleep();
			}
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag == "Enemy")
		{
			// Runs each physics step while an enemy stays inside. The enemy must have
			// DoneEnemySight, or this throws.
			other.gameObject.GetComponent("DoneEnemySight").SendMessage("EnemyDistracted", transform.position);
		}
	}

	public virtual IEnumerator DelayPhysics()
	{
		// Ignores collisions between the item and the player, the inventory's parent, for 1 s.
		// Nothing happens if either has no collider.
		if ((playersinv.transform.parent.GetComponent<Collider>() != null) && (GetComponent<Collider>() != null))
		{
			Physics.IgnoreCollision(playersinv.transform.parent.GetComponent<Collider>(), GetComponent<Collider>(), true);
			yield return new WaitForSeconds(1);
			Physics.IgnoreCollision(playersinv.transform.parent.GetComponent<Collider>(), GetComponent<Collider>(), false);
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.DrawIcon(new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), "ItemGizmo.png", true);
	}
}
