/*
 * Drives the mission confirmation panel in the main menu. Start picks Italian or English labels
 * from the system language and finds the weapon and item shop scroll bars. SetConfirmationScreen
 * then fills numbered icon slots from the chosen mission's required weapons and then its required
 * items, reading icons and names from the two shops' item lists. It also shows the optional
 * player-level badge and picks the background and title layout. The icon counter usedIconIndex is
 * shared with CenterIcons, which reads it to place the first icon slot.
 */
using UnityEngine;

public class ConfirmationScreensManager : MonoBehaviour {
	
	public TextMesh confirmationScreenTitle;
	public TextMesh denyScreenTitle;
	/// <summary>
	/// Label for the deny screen variant whose text comes from the ow_ strings below; it is filled
	/// once in Start.
	/// </summary>
	public TextMesh ow_denyScreenTitle;
	public TextMesh confirmationStartMissionButton;
	public TextMesh confirmationBackButton;
	public TextMesh denyBackButton;
	public MeshRenderer requiredPlayerLevelIcon_MeshRenderer;
	public TextMesh requiredPlayerLevelIcon_TextMesh;
	/// <summary>
	/// Texture for the player-level badge; transparentIcon is used to blank both the badge and
	/// every requirement slot.
	/// </summary>
	public Texture playerIcon;
	public Texture transparentIcon;
	public MeshRenderer confirmationBackgroundMeshRenderer;
	
	/// <summary>
	/// One background per layout: icons plus player level, icons only, or nothing required.
	/// </summary>
	public Texture backgroundRequirementTextureAll;
	public Texture backgroundRequirementTextureNoPlayerLevel;
	public Texture backgroundRequirementTextureNothigRequired;
	
	/// <summary>
	/// Indexed directly by mission ID in SetConfirmationScreen, so it needs an entry for every ID a
	/// caller can pass.
	/// </summary>
	public RequiredForMission[] missionsRequires = new RequiredForMission[0];
	/// <summary>
	/// Index of the last icon slot filled, with -1 meaning none. SetConfirmationScreen resets it on
	/// each call and CenterIcons reads it.
	/// </summary>
	private int usedIconIndex = -1;
	
	/// <summary>
	/// Parallel arrays: slot n shows an icon in requiredIcons_MeshRenderer[n] and its caption in
	/// requiredIcons_TextMeshBottom[n]. Both must hold at least as many slots as a mission's
	/// weapons plus items, or indexing throws IndexOutOfRangeException.
	/// </summary>
	public MeshRenderer[] requiredIcons_MeshRenderer = new MeshRenderer[0];
	public TextMesh[] requiredIcons_TextMeshBottom = new TextMesh[0];
	
	/// <summary>
	/// Local title positions for the two layouts; they differ only in height (0.444 with
	/// requirements, 0.17 without).
	/// </summary>
	private Vector3 somethigRequiredTextPosition = new Vector3 (-106.0f, 0.444f, 0.0f);
	private Vector3 nothigRequiredTextPosition = new Vector3 (-106.0f, 0.17f, 0.0f);
	
	/// <summary>
	/// Indices into the weapon shop's STORE_itemList, so they must match that list's order.
	/// </summary>
	public int knifeId = 0;
	public int gunId = 1;
	public int shotgunId = 2;
	public int brickId = 3;
	public int electricTrapId = 4;
	public int teddyBearId = 5;
	public int fireAxeId = 6;
	public int explosiveDuckId = 7;
	public int gunAmmoId = 8;
	public int shotgunAmmoId = 9;
	
	/// <summary>
	/// Indices into the item shop's list, which is a separate list from the weapon shop's, so
	/// overlapping numbers with the weapon IDs (1, 3, 5 to 8) do not clash.
	/// </summary>
	public int medikitId = 1;
	public int foodId = 3;
	public int StealthAttackId = 5;
	public int xRayChipId = 6;
	public int brainHostChipId = 7;
	public int cameraHackChipId = 8;
	
	
	/// <summary>
	/// The "Nothing" titles replace the normal title when a mission has no requirements at all.
	/// </summary>
	public string confirmationScreenTitle_Text_ITA;
	public string confirmationScreenTitle_Text_ENG;
	public string confirmationNothingScreenTitle_Text_ITA;
	public string confirmationNothingScreenTitle_Text_ENG;
	
	public string ow_denyScreenTitle_Text_ITA = "Non hai abbastanza teschi per\naccedere a questa missione.\nCompleta gli obiettivi delle missioni\nper ottenere altri teschi.";
	public string ow_denyScreenTitle_Text_ENG = "You need more gold skulls to\naccess to this mission.\nLet's complete missions objectives\nto gain more gold skulls.";
	
	public string denyScreenTitle_Text_ITA;
	public string denyScreenTitle_Text_ENG;
	public string startMissionButton_Text_ITA;
	public string startMissionButton_Text_ENG;
	public string backButton_Text_ITA;
	public string backButton_Text_ENG;
	
	/// <summary>
	/// Holds SystemLanguage as a string; only "Italian" selects Italian text, and any other
	/// language falls back to English.
	/// </summary>
	private string detectedLanguage;
	
	/// <summary>
	/// Cached in Start; both must exist before SetConfirmationScreen runs, since every requirement
	/// icon and name is read from them.
	/// </summary>
	GUITouchScroll weaponsShop;
	GUITouchScroll itemsShop;
	
	// Use this for initialization
	void Start () {	
		detectedLanguage = Application.systemLanguage.ToString ();
		// GameObject.Find matches by exact object name, so renaming either scroll bar object
		// leaves these lookups without a target.
		weaponsShop = GameObject.Find ("Shop_WeaponScrollBar").GetComponent <GUITouchScroll> ();
		itemsShop = GameObject.Find ("Shop_ItemScrollBar").GetComponent <GUITouchScroll> ();
		
		// Start sets every label once; SetConfirmationScreen later overwrites only the
		// confirmation title text and its position.
		if (detectedLanguage == "Italian") {
			confirmationScreenTitle.text = confirmationScreenTitle_Text_ITA;
			denyScreenTitle.text = denyScreenTitle_Text_ITA;
			ow_denyScreenTitle.text = ow_denyScreenTitle_Text_ITA;
			confirmationStartMissionButton.text = startMissionButton_Text_ITA;
			confirmationBackButton.text = backButton_Text_ITA;
			denyBackButton.text = backButton_Text_ITA;
		}
		else {
			confirmationScreenTitle.text = confirmationScreenTitle_Text_ENG;
			denyScreenTitle.text = denyScreenTitle_Text_ENG;
			ow_denyScreenTitle.text = ow_denyScreenTitle_Text_ENG;
			confirmationStartMissionButton.text = startMissionButton_Text_ENG;
			confirmationBackButton.text = backButton_Text_ENG;
			denyBackButton.text = backButton_Text_ENG;
		}
	}
	
	/// <summary>
	/// Expects _missionID to be a valid index into missionsRequires. The work runs in order: blank
	/// all slots, fill weapons, fill items, set the player level, then choose the layout.
	/// </summary>
	public void SetConfirmationScreen (int _missionID) {
		// Resetting here makes each call start from slot 0, because the counter is incremented
		// before each use.
		usedIconIndex = -1;
		bool someThingRequired = false;
		bool nothigRequired = true;
		
		// Clears leftovers from a previously shown mission that had more requirements. Using
		// .material gives each renderer its own material instance, so these textures do not leak
		// to other objects that share the material.
		for(int s=0; s<requiredIcons_MeshRenderer.Length; s++) {
			requiredIcons_MeshRenderer[s].material.mainTexture = transparentIcon;
		}
		
		for (int i=0; i<requiredIcons_TextMeshBottom.Length; i++) {
			requiredIcons_TextMeshBottom[i].text = string.Empty;
		}
		
		requiredPlayerLevelIcon_MeshRenderer.material.mainTexture = transparentIcon;
		requiredPlayerLevelIcon_TextMesh.text = string.Empty;
		
		// Weapons take the first slots and items continue after them. For example, 2 weapons and 1
		// item fill slots 0 and 1 with weapons and slot 2 with the item, leaving usedIconIndex at
		// 2.
		if (missionsRequires[_missionID].requiredWeapons.Length > 0) {
			for(int p=0; p<missionsRequires[_missionID].requiredWeapons.Length; p++) {
				
				// Incremented before the switch, so the slot is consumed even if the kind matches
				// no case; that slot then stays blank but still counts.
				usedIconIndex = usedIconIndex + 1;
				
				// Each case takes the icon and name from one shop entry. Leveled weapons append a
				// "\nLev. N" line to the caption, so the same entry serves all its levels.
				switch (missionsRequires[_missionID].requiredWeapons[p]) {
				case RequiredWeaponKind.Knife :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[knifeId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[knifeId].name;
					break;
				case RequiredWeaponKind.GunLevel1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[gunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[gunId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.GunLevel2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[gunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[gunId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.GunLevel3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[gunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[gunId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.ShotgunLevel0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[shotgunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[shotgunId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.ShotgunLevel1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[shotgunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[shotgunId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.ShotgunLevel2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[shotgunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[shotgunId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.ShotgunLevel3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[shotgunId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[shotgunId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.BrickLevel0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[brickId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[brickId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.BrickLevel1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[brickId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[brickId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.BrickLevel2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[brickId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[brickId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.BrickLevel3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[brickId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[brickId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.ElectricTrap0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[electricTrapId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[electricTrapId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.ElectricTrap1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[electricTrapId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[electricTrapId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.ElectricTrap2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[electricTrapId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[electricTrapId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.ElectricTrap3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[electricTrapId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[electricTrapId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.TeddyBear0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[teddyBearId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[teddyBearId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.TeddyBear1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[teddyBearId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[teddyBearId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.TeddyBear2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[teddyBearId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[teddyBearId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.TeddyBear3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[teddyBearId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[teddyBearId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.FireAxe0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[fireAxeId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[fireAxeId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.FireAxe1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[fireAxeId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[fireAxeId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.FireAxe2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[fireAxeId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[fireAxeId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.FireAxe3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[fireAxeId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[fireAxeId].name + "\nLev. 3";
					break;
				case RequiredWeaponKind.ExplosiveDistraction0 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[explosiveDuckId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[explosiveDuckId].name + "\nLev. 0";
					break;
				case RequiredWeaponKind.ExplosiveDistraction1 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[explosiveDuckId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[explosiveDuckId].name + "\nLev. 1";
					break;
				case RequiredWeaponKind.ExplosiveDistraction2 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[explosiveDuckId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[explosiveDuckId].name + "\nLev. 2";
					break;
				case RequiredWeaponKind.ExplosiveDistraction3 :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[explosiveDuckId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[explosiveDuckId].name + "\nLev. 3";
					break;
				// Ammo kinds show the plain shop name with no level line.
				case RequiredWeaponKind.GunAmmo :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[gunAmmoId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[gunAmmoId].name;
					break;
				case RequiredWeaponKind.ShotgunAmmo :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = weaponsShop.STORE_itemList[shotgunAmmoId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = weaponsShop.STORE_itemList[shotgunAmmoId].name;
					break;
				}
			}
		}
		
		// Item slots continue from wherever the weapon loop stopped, because usedIconIndex is not
		// reset between the loops.
		if (missionsRequires[_missionID].requiredItems.Length > 0) {
			for(int r=0; r<missionsRequires[_missionID].requiredItems.Length; r++) {
				
				usedIconIndex = usedIconIndex + 1;
				
				// Items have no level variants, so each caption is just the item shop's name.
				switch (missionsRequires[_missionID].requiredItems[r]) {
				case RequiredItemKind.Medikit :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[medikitId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[medikitId].name;
					break;
				case RequiredItemKind.Food :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[foodId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[foodId].name;
					break;
				case RequiredItemKind.StealthAttack :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[StealthAttackId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[StealthAttackId].name;
					break;
				case RequiredItemKind.XRayChip :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[xRayChipId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[xRayChipId].name;
					break;
				case RequiredItemKind.BrainHostChip :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[brainHostChipId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[brainHostChipId].name;
					break;
				case RequiredItemKind.CameraHackChip :
					requiredIcons_MeshRenderer[usedIconIndex].material.mainTexture = itemsShop.STORE_itemList[cameraHackChipId].icon;
					requiredIcons_TextMeshBottom[usedIconIndex].text = itemsShop.STORE_itemList[cameraHackChipId].name;
					break;
				}
			}
		}
		
		// The badge uses its own renderer and text, not a numbered slot, so it never changes
		// usedIconIndex. A level adds a second line to a fixed label.
		if(missionsRequires[_missionID].requiredPlayerLevel != RequiredPlayerLevels.None) {
			requiredPlayerLevelIcon_MeshRenderer.material.mainTexture = playerIcon;
			switch(missionsRequires[_missionID].requiredPlayerLevel) {
			case RequiredPlayerLevels.PlayerLevel1:
				requiredPlayerLevelIcon_TextMesh.text = "Daniel\nLev.1";
				someThingRequired = true;
				break;
			case RequiredPlayerLevels.PlayerLevel2:
				requiredPlayerLevelIcon_TextMesh.text = "Daniel\nLev.2";
				someThingRequired = true;
				break;
			case RequiredPlayerLevels.PlayerLevel3:
				requiredPlayerLevelIcon_TextMesh.text = "Daniel\nLev.3";
				someThingRequired = true;
				break;
			}
		}
		
		// Any filled slot means something is required; only then is the first icon repositioned.
		if(usedIconIndex != -1) {
			nothigRequired = false;
			CenterIcons();
		}
		
		// someThingRequired is set only by a player-level match, so it separates the "all"
		// background from the icons-only one.
		if(someThingRequired == true) {
			nothigRequired = false;
		}
		
		// With no slots used and no player level, the panel shows the nothing-required background,
		// lowers the title and uses the "Nothing" title text.
		if(nothigRequired == true) {
			confirmationBackgroundMeshRenderer.material.mainTexture = backgroundRequirementTextureNothigRequired;
			confirmationScreenTitle.GetComponent <Transform> ().localPosition = nothigRequiredTextPosition;
			
			if (detectedLanguage == "Italian") {
				confirmationScreenTitle.text = confirmationNothingScreenTitle_Text_ITA;
			}
			else {
				confirmationScreenTitle.text = confirmationNothingScreenTitle_Text_ENG;
			}
			
		}
		else {
			
			// Player level required picks the "All" background, whether or not any icons were
			// filled; icons alone pick the no-player-level background.
			if (someThingRequired == true) {
				confirmationBackgroundMeshRenderer.material.mainTexture = backgroundRequirementTextureAll;
			}
			else {
				confirmationBackgroundMeshRenderer.material.mainTexture = backgroundRequirementTextureNoPlayerLevel;
			}
			
			confirmationScreenTitle.GetComponent <Transform> ().localPosition = somethigRequiredTextPosition;
			
			if(detectedLanguage == "Italian") {
				confirmationScreenTitle.text = confirmationScreenTitle_Text_ITA;
			}
			else {
				confirmationScreenTitle.text = confirmationScreenTitle_Text_ENG;
			}
			
		}
	}
	
	
	/// <summary>
	/// Moves only slot 0. It is placed from the player-level text's world position, pushed forward
	/// 0.105 per unit of usedIconIndex and raised 0.22. For example, usedIconIndex 2 gives forward
	/// 0.21 and up 0.22; with one icon (index 0) the forward offset is zero.
	/// </summary>
	void CenterIcons () {
		requiredIcons_MeshRenderer[0].transform.position = requiredPlayerLevelIcon_TextMesh.transform.position + Vector3.forward * 0.105f * usedIconIndex + Vector3.up * 0.22f;
	}
}
