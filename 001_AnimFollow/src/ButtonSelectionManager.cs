/*
 * Drives one of two HUD selection menus, a weapon menu or an item menu, chosen by
 * buttonManagerKind. Clicks on one menu close the other's ring through otherManager. A long click
 * opens or closes the ring of ButtonSelection children. A short click on the closed main button
 * does one of two things: the weapon menu toggles between the stored fire weapon and throw weapon,
 * and the item menu fires the stored item's action. Picking a child runs SelectionMaded, which
 * swaps the main texture and counter. Awake caches scene components, and an
 * Initialize…SelectionButtons call must come before any click, since it fills the stored IDs and
 * sets up every child button.
 */
using UnityEngine;

public class ButtonSelectionManager : MonoBehaviour {

	/// <summary>
	/// Slot indexes into itemsNumberCounter and buttonSelection for the item menu: 0 is the chip
	/// slot, 1 and 2 are the two item slots.
	/// </summary>
	public const int itemButtonChipID = 0;
	public const int itemButton1ID = 1;
	public const int itemButton2ID = 2;
	
	/// <summary>
	/// Renderer on this same GameObject, fetched in Awake; its base texture shows the current
	/// selection.
	/// </summary>
	private EnergyBarToolkit.EnergyBarRenderer mainButtonRenderer;
	
	//Weapon = 0, Item = 1
	public SelectionButtonKind buttonManagerKind;
	/// <summary>
	/// The paired manager of the other kind; ButtonClicked and ButtonLongClicked close its ring
	/// first, so it must be assigned.
	/// </summary>
	public ButtonSelectionManager otherManager;
	
	/// <summary>
	/// Ring children. For weapons, child i-1 takes _idList entry i because entry 0 has no child;
	/// for items, child i takes entry i.
	/// </summary>
	public ButtonSelection[] buttonSelection = new ButtonSelection[0];
	public float buttonMovingSpeed = 0.8f, fadeMultiplier = 15f;
	
	public Vector2 buttonSelectionStartPosition;
	/// <summary>
	/// Handed out in order only to buttons that hold an ID, so the first occupied button gets entry
	/// 0 whatever its slot.
	/// </summary>
	public Vector2[] buttonSelectionEndPositions = new Vector2[0];

	public EnergyBarToolkit.EnergyBarRenderer textCounter;
	
	/// <summary>
	/// Indexed directly by weapon or item ID, so it needs an entry at every ID that can be selected
	/// or stored.
	/// </summary>
	public Texture2D[] textureList = new Texture2D[0];


	/// <summary>
	/// ID currently shown on the main button, -1 before any selection; UpdateThrowWeaponAmmoCounter
	/// switches on it.
	/// </summary>
	private int actualButtonManagerStateID = -1;
	

	

		
	//Sub-buttons automation variables
	private int storedFireWeaponId = -1;
	/// <summary>
	/// The two weapons a short click toggles between; -1 means none, and a -1 throw ID keeps the
	/// weapon menu from switching to throw.
	/// </summary>
	private int storedThrowWeaponID = -1;
	
	/// <summary>
	/// Item ID on the main button and the slot (0 to 2) it came from; the slot indexes
	/// itemsNumberCounter and picks which PlayerLevelManager press method runs.
	/// </summary>
	private int storedActualItemId = -1;
	private int actualButtonCorrespondingToItemButton = -1;
	
	/// <summary>
	/// Per-slot item counts, kept at zero or more by UpdateItemCounter.
	/// </summary>
	public int[] itemsNumberCounter = new int[3];
	
	
	public GameObject shootModeButton;
	public GameObject buttonWeaponDistractionThrow;
	public GameObject buttonWeaponCrossHair;
	public GameObject buttonWeaponShoot;
	public GameObject buttonWeaponReload;
	
	/// <summary>
	/// Closed makes a short click act on the main button; Opened makes a short click just close the
	/// ring.
	/// </summary>
	private ButtonSelectionManager.SelectionButtonState selectionButtonState;
	
	/// <summary>
	/// GoToThrowMode acts only when this is not already Throw; ExitFromThrowMode and its variant
	/// set it back to FireArm.
	/// </summary>
	public SelectedWeaponKind selectedWeaponKind;
	
	
	
	
	
	private PlayerLevelManager playerLevelManager;
	
	/// <summary>
	/// Set by InitializeComponent only when the loaded scene is neither TitleScreen nor MainScreen;
	/// the item actions for IDs 6 to 8 call into it.
	/// </summary>
	private ShaderManager playerSphereCollider;


	
	private MeleeWeaponResistanceSave meleeWeaponResistanceSave;
	private CharacterEquipmentCheck characterEquipmentCheck;
	private GameObject equipmentSaveState;
	
	private WeaponGameObjectReference weaponGameObjectReference;
	
	
	
	private AnimationControllerAndSync animationControllerAndSync;
	


	/// <summary>
	/// Picks enable versus disable messages in the Show methods and stops AddOneClip while aiming.
	/// </summary>
	private bool aimMode;
	
	/// <summary>
	/// Cached loaded and reserve counts; UpdateFireWeaponAmmoCounter with no argument redraws them
	/// as loaded/total.
	/// </summary>
	private int currentLoadedAmmo_ForText;
	private int currentTotalAmmo_ForText;
	
	/// <summary>
	/// While set, ForceToFireWeaponMode leaves the aim buttons alone; ShowButtons clears it.
	/// </summary>
	private bool buttonManagedForBulletTime;
	
	/// <summary>
	/// Rounds added to the reserve by each AddOneClip call.
	/// </summary>
	private int bulletsPerClip = 6;
	
	
	public enum SelectedWeaponKind {
		FireArm,
		Throw
	}
	
	
	private enum SelectionButtonState {
		Closed,
		Opened
	}
	public enum SelectionButtonKind {
		Weapon,
		Item
	}
	
	
	
	/// <summary>
	/// Each lookup calls GetComponent on the found object directly, so the tagged or named objects
	/// must exist in the scene.
	/// </summary>
	void Awake() {
		mainButtonRenderer = GetComponent<EnergyBarToolkit.EnergyBarRenderer>();
		
		playerLevelManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLevelManager>();
		


		meleeWeaponResistanceSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>();


		characterEquipmentCheck = GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent<CharacterEquipmentCheck>();
		equipmentSaveState = GameObject.FindGameObjectWithTag("EquipInventoryContentForSave");
		
		
		weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();
		
		
		
		animationControllerAndSync = GameObject.FindGameObjectWithTag("Player").GetComponent<AnimationControllerAndSync>();
		
		
		
	}
	
	/// <summary>
	/// Runs at the start of both initializers so the ShaderManager reference follows the current
	/// scene, skipping the two named menu scenes.
	/// </summary>
	void InitializeComponent() {

		//Controlla che non sia il main menu o la schermata di scelta dei personaggi
		if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen") {

			playerSphereCollider = GameObject.Find("PlayerSphereCollider").GetComponent<ShaderManager>();
		}
		
	}
	
	
	
	
	public void SetButtonsStartPositions(Vector2 _position) {
		buttonSelectionStartPosition = _position;
	}
	/// <summary>
	/// Copies as many positions as buttonSelectionEndPositions already holds; _positionsList must
	/// be at least that long, and extra entries are ignored.
	/// </summary>
	public void SetButtonsEndPositions(Vector2[] _positionsList) {
		for (int i = 0; i < buttonSelectionEndPositions.Length; i++ ) {
			buttonSelectionEndPositions[i] = _positionsList[i];
		}
	}
	
	
	
	// <summary>
	// Inizializza i pulsanti per le armi
	// </summary>
	/// <param name='_idList'>
	/// La lista degli ID delle armi:
	/// 0) l'arma attiva 
	/// 1) la distrazione - La 3, 4, 5 o 6 (sono intercambiabili)
	/// 2) riservato
	/// </param>
	public void InitializeWeaponsSelectionButtons(int[] _idList) {
		
		//clear
		storedThrowWeaponID = -1;

		
		
		InitializeComponent();
		
		
		
		//Inizializza i pulsanti che hanno un'arma assegnata
		int _index = 0;
		// _idList needs at least three entries for the checks below, and buttonSelection at least
		// _idList.Length-1. Example: {1,-1,4} parks child 0 empty at the start position and gives
		// child 1 texture 4 and end position 0.
		for (int i = 1; i < _idList.Length; i++) {
			
			//attiva il pulsante solo se l'id corrisponde a qualcosa
			if (_idList[i] != -1) {
				buttonSelection[i - 1].Initialize(this, _idList[i], SelectionButtonKind.Weapon, textureList[_idList[i]], buttonSelectionStartPosition, buttonSelectionEndPositions[_index]);
				_index += 1;
			} else {
				//altrimenti inizializzalo senza texture
				buttonSelection[i - 1].Initialize(this, -1, SelectionButtonKind.Weapon, null, buttonSelectionStartPosition, buttonSelectionStartPosition);
				
				
			}
			
		}
		
		
		
		// The throw slot takes entry 1, else entry 2. SelectionMaded hides all meshes for IDs 1
		// and 2 because its counter stays 0. The ExitFromThrowMode call at the end resets the mode
		// and shows the fire weapon mesh again.
		if (_idList[0] != -1) {
			actualButtonManagerStateID = _idList[0];
			storedFireWeaponId = _idList[0];
			
			
			if (_idList[1] != -1) {
				storedThrowWeaponID = _idList[1];
			}
			else if (_idList[2] != -1) {
				storedThrowWeaponID = _idList[2];
			}
			
			selectedWeaponKind = ButtonSelectionManager.SelectedWeaponKind.FireArm;
			
			SelectionMaded(_idList[0], SelectionButtonKind.Weapon);
			
			
			//Recupera le munizioni delle armi da fuoco
			RetrieveFireWeaponsAmmoInfo();			
			
			aimMode = false;
			ExitFromThrowMode(storedThrowWeaponID);
			
		}
		
	}
	
	/// <summary>
	/// All three IDs are -1, so every child is parked at the start position and no selection or
	/// ammo request is made; both kinds go through the weapon initializer.
	/// </summary>
	public void InitializeInMainScreen() {
		int[] _idList = new int[3];
		for (int i = 0; i < _idList.Length; i++) {
			_idList[i] = -1;
		}
		
		if (buttonManagerKind == SelectionButtonKind.Weapon) {
			
			selectedWeaponKind = ButtonSelectionManager.SelectedWeaponKind.FireArm;
		
			// Only the weapon menu leaves throw mode and hides meshes before the empty
			// initialization.
			buttonWeaponDistractionThrow.SendMessage("EnterInThrowMode", false, SendMessageOptions.DontRequireReceiver);
			
			weaponGameObjectReference.HideAllWeapons();
			InitializeWeaponsSelectionButtons(_idList);
		}
		else if (buttonManagerKind == SelectionButtonKind.Item) {
			InitializeWeaponsSelectionButtons(_idList);
		}
	}
	
	
	// <summary>
	// Inizializza i pulsanti per gli oggetti
	// </summary>
	/// <param name='_idList'>
	/// La lista degli ID degli item:
	/// 0) Chip - è di default
	/// 1) Item1
	/// 2) Item2
	/// </param>
	public void InitializeItemsSelectionButtons(int[] _idList) {
		
		InitializeComponent();
		
		int _index = 0;
		// Unlike the weapon initializer, entry i maps straight to child i, the chip included.
		for (int i = 0; i < _idList.Length; i++) {
			
			//attiva il pulsante solo se l'id corrisponde a qualcosa
			if (_idList[i] != -1) {
				buttonSelection[i].Initialize(this, _idList[i], SelectionButtonKind.Item, textureList[_idList[i]], buttonSelectionStartPosition, buttonSelectionEndPositions[_index]);
				_index += 1;
			} else {
				//altrimenti inizializzalo senza texture
				buttonSelection[i].Initialize(this, -1, SelectionButtonKind.Item, null, buttonSelectionStartPosition, buttonSelectionStartPosition);
				
				
			}
			
		}
		
		
		// Picks the main item by priority: item 1, then item 2, then the chip. With none, the slot
		// becomes -1 and ShowButtons(false) hides bar and counter. Example: {5,-1,8} selects 8
		// from slot 2.
		if (_idList[1] != -1) {
			actualButtonManagerStateID = _idList[1];
			storedActualItemId = _idList[1];
			actualButtonCorrespondingToItemButton = ButtonSelectionManager.itemButton1ID;
			
			SelectionMaded(_idList[1], SelectionButtonKind.Item);
		}
		else if (_idList[2] != -1) {
			actualButtonManagerStateID = _idList[2];
			storedActualItemId = _idList[2];
			actualButtonCorrespondingToItemButton = ButtonSelectionManager.itemButton2ID;
			
			SelectionMaded(_idList[2], SelectionButtonKind.Item);
		}
		else if (_idList[0] != -1) {
			actualButtonManagerStateID = _idList[0];
			storedActualItemId = _idList[0];
			actualButtonCorrespondingToItemButton = ButtonSelectionManager.itemButtonChipID;
			
			SelectionMaded(_idList[0], SelectionButtonKind.Item);
		}
		else {
			actualButtonManagerStateID = -1;
			actualButtonCorrespondingToItemButton = -1;
			
			
			ShowButtons(false);
		}
		
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Closes the ring first. The weapon menu also sets shoot, reload and crosshair from aimMode
	/// when shown. The item menu stays hidden while no slot is selected, whatever _show says.
	/// </summary>
	public void ShowButtons(bool _show) {
		
		//controlla se il pulsante è in stato manageForBulletTime, per ovviare al problema
		//che se viene cliccato un pulsante qualunque dopo aver usato il BulletTime
		//lo rimanda da solo automaticamente in questo stato di managed
		buttonManagedForBulletTime = false;
		
		DeactivateSelection();
		
		if (buttonManagerKind == SelectionButtonKind.Weapon) {
			mainButtonRenderer.BarIsShowing(_show);
			textCounter.BarIsShowing(_show);
			
			if (_show) {
				if (aimMode) {
					buttonWeaponShoot.SendMessage("EnableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("EnableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("EnableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				else {
					buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				
			} else {
				
				buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
				buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
				buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
			}
			
			
		} else if (buttonManagerKind == SelectionButtonKind.Item) {
			
			
			
			if (actualButtonCorrespondingToItemButton != -1) {
				mainButtonRenderer.BarIsShowing(_show);
				textCounter.BarIsShowing(_show);
			}
			else {
				mainButtonRenderer.BarIsShowing(false);
				textCounter.BarIsShowing(false);
			}
			
		}
		
		
	}
	
	
	
	// <summary>
	// Mostra il pulsante per l'aiming delle armi
	// </summary>
	public void ShowWeaponButtonForAim(bool _show) {
		// Same aim-button logic as ShowButtons without touching bar, counter or the bullet-time
		// flag.
		DeactivateSelection();
		
		if (buttonManagerKind == SelectionButtonKind.Weapon) {
			
			if (_show) {
				if (aimMode) {
					buttonWeaponShoot.SendMessage("EnableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("EnableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("EnableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				else {
					buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				
			} else {
				
				buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
				buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
				buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	
	
	/// <summary>
	/// Shows the weapon button for throw.
	/// </summary>
	/// <param name='_show'>
	/// _show.
	/// </param>
	public void ShowWeaponButtonForThrow(bool _show) {
		// Differs from the aim version only when showing in aim mode: shoot is enabled, but reload
		// and crosshair are turned off.
		DeactivateSelection();
		
		if (buttonManagerKind == SelectionButtonKind.Weapon) {
			
			
			if (_show) {
				if (aimMode) {
					buttonWeaponShoot.SendMessage("EnableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				else {
					buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
					buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
					buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
				}
				
			} else {
				
				buttonWeaponShoot.SendMessage("DisableButton", SendMessageOptions.DontRequireReceiver);
				buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
				buttonWeaponCrossHair.SendMessage("DisableCrossHair", SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	/// <summary>
	/// Turning on hides bar and counter and enables shoot plus crosshair regardless of aimMode.
	/// Turning off only clears the flag, leaving the buttons until another Show call.
	/// </summary>
	public void ShowShootButtonForBulletTime(bool _show) {
		if (_show) {
			
			buttonManagedForBulletTime = true;
			
			mainButtonRenderer.BarIsShowing(false);
			textCounter.BarIsShowing(false);
			
			buttonWeaponShoot.SendMessage("EnableButton", SendMessageOptions.DontRequireReceiver);
			buttonWeaponCrossHair.SendMessage("EnableCrossHair", SendMessageOptions.DontRequireReceiver);
			buttonWeaponReload.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
		}
		else {
			buttonManagedForBulletTime = false;
		}
	}
	
	
	/// <summary>
	/// With the ring closed, the weapon menu toggles: FireArm goes to the stored throw weapon if
	/// one exists, and Throw goes back to the stored fire weapon. The item menu dispatches on the
	/// item ID. With the ring open, the click only closes it with animation.
	/// </summary>
	public void ButtonClicked() {
		otherManager.DeactivateSelection();
		
		switch (selectionButtonState) {
		case SelectionButtonState.Closed:

			if (buttonManagerKind == SelectionButtonKind.Weapon) {

				switch (selectedWeaponKind) {
				case SelectedWeaponKind.FireArm:
					//Controlla che ce ne sia qualcuna di throw attiva altrimenti non ne consente l'attivazione
					if (storedThrowWeaponID != -1) {
						actualButtonManagerStateID = storedThrowWeaponID;
						
						
						mainButtonRenderer.SetBaseTexture(textureList[storedThrowWeaponID]);
						
						// ID 7 counts from inventory, IDs 3 to 6 from saved resistance.
						if (storedThrowWeaponID == 7) {
							UpdateAmmoCounter(RetriveDistraction7Count());
						} else {
							UpdateAmmoCounter(RetriveMeleeWeaponResistance(storedThrowWeaponID));
						}
						
						
						// The mode is FireArm here, so GoToThrowMode does act: it enables the
						// throw buttons and shows or hides the mesh from the same count.
						GoToThrowMode(storedThrowWeaponID);
						
						buttonWeaponShoot.SendMessage("EnableAimMode", actualButtonManagerStateID, SendMessageOptions.DontRequireReceiver);
						

					}
					break;
				case SelectedWeaponKind.Throw:
					actualButtonManagerStateID = storedFireWeaponId;
					
					mainButtonRenderer.SetBaseTexture(textureList[storedFireWeaponId]);
					
					UpdateFireWeaponAmmoCounter();
					
					ExitFromThrowMode(storedThrowWeaponID);
					
					buttonWeaponShoot.SendMessage("SetActiveWeapon", actualButtonManagerStateID, SendMessageOptions.DontRequireReceiver);
					buttonWeaponShoot.SendMessage("DisableAimMode", SendMessageOptions.DontRequireReceiver);
					
					break;
				default:
					break;
				}
				
				
			} else if (buttonManagerKind == SelectionButtonKind.Item) {
				
				// IDs 0 to 5 go to PlayerLevelManager by slot, so only slots 1 and 2 react and the
				// chip slot does nothing. IDs 6 to 8 start a ShaderManager mode and need
				// playerSphereCollider set.
				switch (storedActualItemId) {
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
					
					switch (actualButtonCorrespondingToItemButton) {
					case itemButton1ID:
						playerLevelManager.ButtonItem1Pressed();
						break;
					case itemButton2ID:
						playerLevelManager.ButtonItem2Pressed();
						break;
					default:
						break;
					}
					
					break;
				case 6:
					playerSphereCollider.WallVisionActivated();
					break;
				case 7:
					playerSphereCollider.BrainSelectionActivated();
					break;
				case 8:
					playerSphereCollider.EnemyFieldOfViewActivated();
					break;
				default:
					break;
				}
				
			}
			
			
			break;
		case SelectionButtonState.Opened:
			selectionButtonState = SelectionButtonState.Closed;
			for (int i = 0; i < buttonSelection.Length; i++) {
				buttonSelection[i].ShowThisButtonMoving(false);
			}
			break;
		}
		
	}
	
	
	
	/// <summary>
	/// Opening animates out only children holding an ID; closing animates all of them back.
	/// </summary>
	public void ButtonLongClicked() {
		otherManager.DeactivateSelection();
		
		switch (selectionButtonState) {
		case SelectionButtonState.Closed:
			
			selectionButtonState = SelectionButtonState.Opened;
			
			for (int i = 0; i < buttonSelection.Length; i++) {
				if (buttonSelection[i].GetButtonID() != -1) {
					
						buttonSelection[i].ShowThisButtonMoving(true);
					
				}
			}
			
			break;
			
		case SelectionButtonState.Opened:
			
			selectionButtonState = SelectionButtonState.Closed;
			
		
			for (int i = 0; i < buttonSelection.Length; i++) {
				buttonSelection[i].ShowThisButtonMoving(false);
			}
			break;
		}
	}
	
	
	
	
	/// <summary>
	/// Stores the ID and swaps the main texture. For weapons, IDs 3 to 7 enter throw mode and show
	/// their count; for items, it finds the slot and shows that slot's count. It ends by closing
	/// the ring with animation. _buttonID must index textureList, so -1 cannot be passed.
	/// </summary>
	public void SelectionMaded(int _buttonID, ButtonSelectionManager.SelectionButtonKind _selectionButtonKind) {
		
		actualButtonManagerStateID = _buttonID;
		
		mainButtonRenderer.SetBaseTexture(textureList[_buttonID]);
		
		// Stays 0 for IDs 1 and 2 and any unlisted ID, which makes the mesh check below hide all
		// weapons.
		int _chargeCounter = 0;
		
		switch (_selectionButtonKind) {
			
		case SelectionButtonKind.Weapon:

			switch (_buttonID) {
			case 1:
				//Arma 1
				
				break;
			case 2:
				//Arma 2
				
				break;
			case 3:
				//Arma 3
				
				storedThrowWeaponID = _buttonID;
				
				// storedThrowWeaponID is set first because GoToThrowMode reads the stored field
				// for its mesh check.
				GoToThrowMode(storedThrowWeaponID);
				
				
				
				_chargeCounter = RetriveMeleeWeaponResistance(_buttonID);
				
				
				UpdateAmmoCounter(RetriveMeleeWeaponResistance(_buttonID));
				
				
				break;
			case 4:
				//Arma 4

				storedThrowWeaponID = _buttonID;
				
				GoToThrowMode(storedThrowWeaponID);
				
				
				
				_chargeCounter = RetriveMeleeWeaponResistance(_buttonID);
				
				UpdateAmmoCounter(RetriveMeleeWeaponResistance(_buttonID));
				
				
				break;
			case 5:
				//Arma 5
				
				storedThrowWeaponID = _buttonID;
				
				GoToThrowMode(storedThrowWeaponID);
				
				
				
				_chargeCounter = RetriveMeleeWeaponResistance(_buttonID);
				UpdateAmmoCounter(RetriveMeleeWeaponResistance(_buttonID));
				
				
				break;
			case 6:
				//Arma 6
				
				storedThrowWeaponID = _buttonID;
				
				GoToThrowMode(storedThrowWeaponID);
				
				
				
				_chargeCounter = RetriveMeleeWeaponResistance(_buttonID);
				
				UpdateAmmoCounter(RetriveMeleeWeaponResistance(_buttonID));
				
				
				break;
			case 7:
				
				//Arma 7
				
				storedThrowWeaponID = _buttonID;
				
				GoToThrowMode(storedThrowWeaponID);
				

				
				_chargeCounter = RetriveDistraction7Count();
				
				UpdateAmmoCounter(RetriveDistraction7Count());

				
				break;
			default:
				//non ci dovrebbe essere
				break;
			}
			
			
			
			
			// Sent for every weapon ID, fire weapons included.
			buttonWeaponShoot.SendMessage("EnableAimMode", actualButtonManagerStateID, SendMessageOptions.DontRequireReceiver);
			
			
			
			// Shows the chosen mesh only for a positive count; 0 hides every mesh.
			if (_chargeCounter > 0) {
				
				weaponGameObjectReference.ShowMeshWeapon(_buttonID);
			
			} else {
				
				weaponGameObjectReference.HideAllWeapons();
				
			}
			
			
			break;
		case SelectionButtonKind.Item:
			
			
			
			storedActualItemId = _buttonID;
			
			
			
			// The first child holding this ID gives its index as the slot; if none matches, the
			// previous slot is kept.
			for (int i = 0; i < buttonSelection.Length; i++) {
				
				
				if (_buttonID == buttonSelection[i].GetButtonID()) {
					
					if (i == 0) {
						actualButtonCorrespondingToItemButton = itemButtonChipID;
					}
					else {
						actualButtonCorrespondingToItemButton = i;
					}
					
					break;
				}
				
			}

			if (actualButtonCorrespondingToItemButton != -1) {
				UpdateText(itemsNumberCounter[actualButtonCorrespondingToItemButton]);
			}
			
			
			break;
		default:
			break;
		}
		
		DeactivateSelectionWithAnimation();
		
	}
	
	/// <summary>
	/// Returns the weapon menu to the stored fire weapon. It stops a drag, closes the ring without
	/// animation, shows fire ammo and records _aimMode. Only when aiming does it leave throw mode
	/// and send EnableAimMode. The aim buttons are left alone while bullet time owns them.
	/// </summary>
	public void ForceToFireWeaponMode(bool _aimMode) {
		
		//if the player is dragging
		if (animationControllerAndSync.playerActionStatus == AnimationControllerAndSync.PlayerActionStatus.Dragging) {
				animationControllerAndSync.StopMovingGuard();
		}
        
		selectionButtonState = SelectionButtonState.Closed;
		
		

		//reset the button as is
		for (int i = 0; i < buttonSelection.Length; i++) {
			buttonSelection[i].ShowThisButton(false);
		}
		
		actualButtonManagerStateID = storedFireWeaponId;

		mainButtonRenderer.SetBaseTexture(textureList[storedFireWeaponId]);
		
		
		
		UpdateFireWeaponAmmoCounter();
		
		aimMode = _aimMode;
		
		
		if (_aimMode) {
			

			if (selectedWeaponKind == SelectedWeaponKind.Throw) {
				ExitFromThrowMode(storedThrowWeaponID);			
			}
			
			
			buttonWeaponShoot.SendMessage("EnableAimMode", actualButtonManagerStateID, SendMessageOptions.DontRequireReceiver);
			
		}
		
		
		if (!buttonManagedForBulletTime) {
			
			ShowWeaponButtonForAim(_aimMode);
			
		}
		
	}
	
	
	/// <summary>
	/// Fire arms leave through the shoot-mode button message, and throw weapons through
	/// ExitFromThrowMode. Then aimMode is cleared and the aim buttons are disabled.
	/// </summary>
	public void ForceToExitFromAimMode() {
		
		switch (selectedWeaponKind) {
		case SelectedWeaponKind.FireArm:
			
			shootModeButton.SendMessage("ForceExitFromShootModeFromButtonManager", SendMessageOptions.DontRequireReceiver);
			
			break;
			
		case SelectedWeaponKind.Throw:
			
			ExitFromThrowMode(storedThrowWeaponID);
			
			break;
		}

		aimMode = false;
		
		ShowWeaponButtonForAim(false);
	}
	
	
	/// <summary>
	/// Like ForceToFireWeaponMode(false), but it leaves throw mode through the message without
	/// animator changes and shows the fire weapon mesh itself.
	/// </summary>
	public void ForceExitFromThrowMode_ForLocomotion() {
		
		selectionButtonState = SelectionButtonState.Closed;

		for (int i = 0; i < buttonSelection.Length; i++) {
			
			buttonSelection[i].ShowThisButton(false);
			
		}
		
		actualButtonManagerStateID = storedFireWeaponId;
		
		mainButtonRenderer.SetBaseTexture(textureList[storedFireWeaponId]);
		
		UpdateFireWeaponAmmoCounter();
		
		
		aimMode = false;
		
		ExitFromThrowModeWithoutAnimatorModifier(storedThrowWeaponID);
		

		weaponGameObjectReference.ShowMeshWeapon(storedFireWeaponId);
		
	}
	
	/// <summary>
	/// Start hands mesh handling to the reference for _weaponID; end restores meshes and returns to
	/// fire weapon mode without aim.
	/// </summary>
	public void UsingAnimationWeapon(bool _using, int _weaponID = 0) {
		
		if (_using) {
			
			weaponGameObjectReference.ManageMeshWeaponsForAnimationStart(_weaponID);
			
		} else {
			
			weaponGameObjectReference.ManageMeshWeaponsForAnimationEnd();
			
			
			ForceToFireWeaponMode(false);
			
		}
	}
	
	
	

	
	/// <summary>
	/// Requests ammo only when the equipped fire weapon ID is not 0.
	/// </summary>
	public void ForceFireWeaponsAmmoUpdate() {
		if (characterEquipmentCheck.fireWeaponIDWeaponEquipped != 0) {
			RetrieveFireWeaponsAmmoInfo();
		}
	}
	
	
	/// <summary>
	/// Does nothing if already in Throw, so repeated calls do not resend EnterInThrowMode. IDs 3 to
	/// 6 show the mesh when saved resistance is above 0, and ID 7 when its inventory count is above
	/// 0. Other IDs only switch mode and buttons.
	/// </summary>
	private void GoToThrowMode(int _throwWeaponID) {
		
		if (selectedWeaponKind != ButtonSelectionManager.SelectedWeaponKind.Throw) {
			
			ShowWeaponButtonForThrow(true);
			
			selectedWeaponKind = SelectedWeaponKind.Throw;
			
			switch (_throwWeaponID) {
			case 3:
			case 4:
			case 5:
			case 6:
				buttonWeaponDistractionThrow.SendMessage("EnterInThrowMode", true, SendMessageOptions.DontRequireReceiver);
				
				if (RetriveMeleeWeaponResistance(storedThrowWeaponID) > 0) {
					weaponGameObjectReference.ShowMeshWeapon(storedThrowWeaponID);
				} else {
					weaponGameObjectReference.HideAllWeapons();
				}
				break;
			case 7:
				buttonWeaponDistractionThrow.SendMessage("EnterInThrowMode", true, SendMessageOptions.DontRequireReceiver);
				
				if (RetriveDistraction7Count() > 0) {
					weaponGameObjectReference.ShowMeshWeapon(storedThrowWeaponID);
				} else {
					weaponGameObjectReference.HideAllWeapons();
				}
				break;
			default:
				break;
			}
		}
	}
	
	
	/// <summary>
	/// Always ends in FireArm showing the fire weapon mesh; the throw button message goes out only
	/// for IDs 3 to 7, so -1 skips it.
	/// </summary>
	private void ExitFromThrowMode(int _throwWeaponID) {
		
		selectedWeaponKind = SelectedWeaponKind.FireArm;
		
		switch (_throwWeaponID) {
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
			buttonWeaponDistractionThrow.SendMessage("EnterInThrowMode", false, SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
		
		weaponGameObjectReference.ShowMeshWeapon(storedFireWeaponId);
	}
	
	
	/// <summary>
	/// Same mode reset with a different message and no mesh change; the caller shows the mesh.
	/// </summary>
	private void ExitFromThrowModeWithoutAnimatorModifier(int _throwWeaponID) {
		
		selectedWeaponKind = SelectedWeaponKind.FireArm;
		
		switch (_throwWeaponID) {
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
			buttonWeaponDistractionThrow.SendMessage("ForceExitFromThrowModeWithoutAnimatorModifiers", SendMessageOptions.DontRequireReceiver);
			break;
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Closes the ring instantly; DeactivateSelectionWithAnimation does the same with the moving
	/// animation.
	/// </summary>
	public void DeactivateSelection() {
		selectionButtonState = SelectionButtonState.Closed;
		
		for (int i = 0; i < buttonSelection.Length; i++) {
			buttonSelection[i].ShowThisButton(false);
		}
	}
	
	public void DeactivateSelectionWithAnimation() {
		selectionButtonState = SelectionButtonState.Closed;
		
		for (int i = 0; i < buttonSelection.Length; i++) {
			buttonSelection[i].ShowThisButtonMoving(false);
		}
	}
	
	
	/// <summary>
	/// Only a count of exactly 0 hides the meshes; any other value is shown as given.
	/// </summary>
	public void UpdateAmmoCounter(int _ammoCount) {
		
		//senza munizioni l'arma non viene mostrata
		if (_ammoCount == 0) {
			weaponGameObjectReference.HideAllWeapons();
		}
		
		UpdateText(_ammoCount);
	}
	
	
	/// <summary>
	/// Aggiorna il testo "caricati/totali" dell'arma da fuoco.
	/// </summary>
	/// <param name='_ammoInfo'>
	/// 0) colpi caricati, 1) colpi totali, 2) (opzionale) ID dell'arma a cui si riferiscono
	/// </param>
	public void UpdateFireWeaponAmmoCounter(int[] _ammoInfo = null) {
		
		// With null it redraws the cached values; otherwise it caches entries 0 and 1. Example:
		// {4,12,1} with storedFireWeaponId 1 shows 4/12, while {4,12,2} is ignored.
		if (_ammoInfo != null) {
			
			//ignora le informazioni di un'arma diversa da quella attiva
			if (_ammoInfo.Length > 2 && _ammoInfo[2] != storedFireWeaponId) {
				return;
			}
			
			currentLoadedAmmo_ForText = _ammoInfo[0];
			currentTotalAmmo_ForText = _ammoInfo[1];
		}
		
		UpdateFireWeaponAmmoCounterText(currentLoadedAmmo_ForText + "/" + currentTotalAmmo_ForText);
	}
	
	public void UpdateAmmoCounterWithText(string _ammoCountText) {
		UpdateFireWeaponAmmoCounterText(_ammoCountText);
	}
	
	
	/// <summary>
	/// Only slots 0 to 2 are stored, negatives as 0. The display is redrawn from the current slot
	/// even when another slot changed. Example: (1, -3) stores 0 in slot 1.
	/// </summary>
	public void UpdateItemCounter(int _buttonKindID, int _itemCount) {
		
		switch (_buttonKindID) {
		case itemButtonChipID:
		case itemButton1ID:
		case itemButton2ID:
			itemsNumberCounter[_buttonKindID] = (_itemCount > 0) ? _itemCount : 0;
			break;
		default:
			break;
		}
		
		if (actualButtonCorrespondingToItemButton != -1) {
			UpdateText(itemsNumberCounter[actualButtonCorrespondingToItemButton]);
		}
	}
	
	
	/// <summary>
	/// Sends GetFireWeaponsAmmoInfo to the save-state object with this GameObject as argument; no
	/// receiver is required.
	/// </summary>
	public void RetrieveFireWeaponsAmmoInfo() {
		equipmentSaveState.SendMessage("GetFireWeaponsAmmoInfo", gameObject, SendMessageOptions.DontRequireReceiver);
	}
	
	
	/// <summary>
	/// Riceve le munizioni delle armi da fuoco:
	/// 0) caricati arma 1, 1) totali arma 1, 2) caricati arma 2, 3) totali arma 2
	/// </summary>
	public void Callback_RetrieveFireWeaponsAmmoInfo(int[] _ammoInfo) {
		
		//se non c'è ancora un'arma memorizzata usa quella equipaggiata
		int _fireWeaponID = storedFireWeaponId;
		if (_fireWeaponID == -1) {
			_fireWeaponID = characterEquipmentCheck.fireWeaponIDWeaponEquipped;
		}
		
		int _infoIndex;
		// Weapon 1 reads entries 0 and 1, and weapon 2 reads entries 2 and 3; any other ID returns
		// unchanged. The total entry includes loaded rounds, so reserve is total minus loaded.
		// Example: weapon 2 with {6,30,3,12} shows 3/9.
		switch (_fireWeaponID) {
		case 1:
			_infoIndex = 0;
			break;
		case 2:
			_infoIndex = 2;
			break;
		default:
			return;
		}
		
		currentLoadedAmmo_ForText = _ammoInfo[_infoIndex];
		currentTotalAmmo_ForText = _ammoInfo[_infoIndex + 1] - currentLoadedAmmo_ForText;
		
		UpdateFireWeaponAmmoCounter(new int[] { currentLoadedAmmo_ForText, currentTotalAmmo_ForText });
	}
	
	
	public void AimModeEnabled(bool _enabled) {
		aimMode = _enabled;
	}
	
	
	/// <summary>
	/// Adds a clip only when the matching fire weapon is stored: ID 1 here, ID 2 in the shotgun
	/// method.
	/// </summary>
	public void AddOneGunClip() {
		if (storedFireWeaponId == 1) {
			AddOneClip();
		}
	}
	
	public void AddOneShotgunClip() {
		if (storedFireWeaponId == 2) {
			AddOneClip();
		}
	}
	
	private void AddOneClip() {
		
		//aggiunge il caricatore solo se l'arma da fuoco non è in uso
		if (!aimMode && selectedWeaponKind != SelectedWeaponKind.Throw) {
			
			// Example: 3/9 becomes 3/15 with the default bulletsPerClip of 6.
			currentTotalAmmo_ForText += bulletsPerClip;
			
			if (selectedWeaponKind == SelectedWeaponKind.FireArm) {
				UpdateFireWeaponAmmoCounter(new int[] { currentLoadedAmmo_ForText, currentTotalAmmo_ForText });
			}
		}
	}
	
	
	/// <summary>
	/// Refreshes the count for the throw weapon on the main button; fire weapon and empty IDs are
	/// ignored.
	/// </summary>
	public void UpdateThrowWeaponAmmoCounter() {
		
		switch (actualButtonManagerStateID) {
		case 3:
		case 4:
		case 5:
		case 6:
			UpdateAmmoCounter(RetriveMeleeWeaponResistance(actualButtonManagerStateID));
			break;
		case 7:
			UpdateAmmoCounter(RetriveDistraction7Count());
			break;
		default:
			break;
		}
	}
	
	
	/// <summary>
	/// Indexes the saved resistance array directly by weapon ID.
	/// </summary>
	public int RetriveMeleeWeaponResistance(int _weaponID) {
		return meleeWeaponResistanceSave.meleeWeaponResistance[_weaponID];
	}
	
	public int RetriveDistraction7Count() {
		return characterEquipmentCheck.distraction7NumberInInventory;
	}
	
	
	/// <summary>
	/// Item and throw counts use this numeric display; fire weapon ammo uses the string display
	/// below.
	/// </summary>
	public void UpdateText(int _textCount) {
		textCounter.UpdateRemainingChip(_textCount);
	}
	
	public void UpdateFireWeaponAmmoCounterText(string _textCountString) {
		textCounter.SetStringToDisplayOnTimer(_textCountString);
	}
	
	
	/// <summary>
	/// The item ID last selected, or -1 if none has been.
	/// </summary>
	public int GetActualItemIDOnButton() {
		return storedActualItemId;
	}
}
