/*
 * Builds the tutorial level's scene in code and drives it with touches to check moving and turning
 * the player, the locomotion button, firing and reloading the gun, and tapping objects into the
 * inventories. Each test calls BuildLevel, which registers BuildScene under the tutorial level's
 * name, loads it and runs two frames; BuildScene fills the fields the assertions later read.
 * Touches go through HostInput in screen pixels measured from the top, and are always followed by
 * PlayerLoop frames or seconds so the handlers see them. Every test ends with NoExceptions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The tutorial level's player, its camera, touch buttons, weapons and equipment page, and the GameController.
public class PlayerControlTests : EngineTest
{
	/// <summary>
	/// Set only inside BuildScene during the level load, so they stay unset until BuildLevel has
	/// run.
	/// </summary>
	GameObject player, playerInfo, cam, equipment, gameController;
	SwipeRotation swipe;
	Rigidbody body;
	Animator anim;
	LocomotionModeButton locomotion;
	GunM9 gun;
	Item gunItem, ammo;

	// What drives the player: swipes turning him and his camera at once, taps, his animation and moves.
	internal static SwipeRotation DrivingControls(GameObject player, GameObject cam)
	{
		// The weapon reference is found by name, so GO_Weapons must already be in the scene when
		// this runs; BuildScene adds it before calling here.
		SwipeRotation swipe = LevelScene.SwipeControls(player, cam);
		swipe.weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();
		swipe.rotateSpeed = 1;
		// Both smoothing fields get the same value, so the swipe turns the same way whichever of
		// the two is in use.
		swipe.smoothing = swipe.defaultSmoothing = 1;
		player.AddComponent<AnimationControllerAndSync>();
		player.AddComponent<FreeMovementMotor>();
		player.AddComponent<PlayerMoveController>();
		return swipe;
	}

	/// <summary>
	/// The two frames after loading let the scene's components start before a test sends any input.
	/// </summary>
	void BuildLevel()
	{
		Application.RegisterScene("FirstLevel_Tutorial_Final", BuildScene);
		Application.LoadLevel("FirstLevel_Tutorial_Final");
		PlayerLoop.RunFrames(2);
	}

	void BuildScene()
	{
		// The second argument is the tag; later lookups such as
		// FindGameObjectWithTag("MenuInventory") only find these objects if the tags match
		// exactly.
		playerInfo = Make("PlayerInformation", "PlayerInformation");
		playerInfo.AddComponent<PlayerInformation>();
		playerInfo.AddComponent<MeleeWeaponResistanceSave>();
		// Three chip entries are supplied up front, so code that indexes the chip list does not
		// find it empty.
		playerInfo.AddComponent<ChipLevelSaveState>().chipInformation = new[] { new ChipInformation(), new ChipInformation(), new ChipInformation() };
		playerInfo.AddComponent<ItemInventoryContentSaveState>();
		Add("ItemInventory", "MenuInventory");
		playerInfo.AddComponent<PlayerLevelManager>();
		BoosterSaveState boosters = playerInfo.AddComponent<BoosterSaveState>();
		GameObject usefull = Make("UsefullScripts", "UsefullScripts");
		usefull.AddComponent<GlobalAspectRatioGuiManager_C>();
		usefull.AddComponent<SaveGameController>();
		usefull.AddComponent<GetWWWTimeCS>();
		equipment = Add("EquipmentPage", "MenuEquipmentPage");
		equipment.AddComponent<Inventory>();
		equipment.AddComponent<InventoryDisplay>();
		equipment.AddComponent<Character>();
		equipment.AddComponent<CharacterEquipmentCheck>();
		// An empty ID list rather than null, so the equipment save starts with no items; the
		// pickup test later expects the pipe's ID 5 to appear in it.
		Add("EquipInventory", "EquipInventoryContentForSave").AddComponent<EquipmentInventoryContentSaveState>().InventoryContentID = new int[0];
		// Each weapon prefab is made a child of the equipment page and gets an Item, so lookups of
		// these objects by name succeed.
		foreach (string prefab in new[] { "Knife", "Brick", "DonaldDistraction", "FireAxe", "Pipe", "Plank", "ShotGun", "ShotgunAmmo" })
			Add("PFB_Weapon_" + prefab, null, equipment).AddComponent<Item>();
		foreach (string bar in new[] { "BarEnergy", "BarMentalHealth", "BarStrength" })
			Add(bar).AddComponent<EnergyBar>();
		Add("PlayerCameraOffset").AddComponent<HealthBloodOnSceen>();

		cam = Make("PlayerCamera", "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<Touch3DDispatcher>();
		Add("GO_Weapons").AddComponent<WeaponGameObjectReference>();
		gun = Add("GO_GunM9").AddComponent<GunM9>();
		gun.inventoryDisplay = equipment.GetComponent<InventoryDisplay>();
		Shotgun shotgun = Add("GO_Shotgun").AddComponent<Shotgun>();
		// The shotgun gets the same InventoryDisplay as the gun, the one on the equipment page, so
		// both weapons work with one inventory view.
		shotgun.inventoryDisplay = gun.inventoryDisplay;
		Add("Player_Controller");

		player = Make("Player", "Player");
		player.AddComponent<CapsuleCollider>();
		body = player.AddComponent<Rigidbody>();
		anim = player.AddComponent<Animator>();
		// Mode 2 is the starting locomotion mode; the locomotion test expects one tap to change it
		// to 1 and a second tap to change it back to 2.
		anim.SetInteger("LocomotionModeSelector", 2);
		player.AddComponent<ActualMissionData>();
		player.AddComponent<TakeControlOfGuardManager>();
		// Called only after the camera and GO_Weapons exist, because DrivingControls looks both of
		// them up.
		swipe = DrivingControls(player, cam);
		DonePlayerHealth health = player.AddComponent<DonePlayerHealth>();
		health.strengthController = player.AddComponent<StrengthController>();
		health.boosterSaveState = boosters;
		LevelScene.Hud(player, cam);
		// ButtonLocomotionMode is created by LevelScene.Hud, so this lookup has to come after that
		// call.
		locomotion = GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>();
		gun.anim = anim;
		gun.GO_Weapons = shotgun.GO_Weapons = GameObject.Find("GO_Weapons");
		gun.shootEffect_GO = Add("ShootEffect", null, gun.gameObject);
		// ~0 has every bit set, so the gun's layer mask covers all layers and the guard's collider
		// can be hit whatever layer it is on.
		gun.layerMaskInspector = ~0;

		gunItem = Add("PFB_Weapon_Gun9mm", null, equipment).AddComponent<Item>();
		gunItem.ID_Weapon = 1;
		// Putting gun item ID 1 in the Character's first armor slot marks the gun as equipped.
		equipment.GetComponent<Character>().ArmorSlot[0] = gunItem;
		ammo = Add("PFB_Weapon_GunAmmo", null, equipment).AddComponent<Item>();
		ammo.ID_Weapon = 8;
		ammo.stackable = true;
		// The firing test expects gun.clips to equal this stack of 2 once the gun has loaded.
		ammo.stack = 2;
		// The inventory and its display are filled separately, so both must list the ammo or they
		// disagree.
		equipment.GetComponent<Inventory>().Contents = new[] { ammo.transform };
		equipment.GetComponent<InventoryDisplay>().UpdatedList = new[] { ammo.transform };

		gameController = Make("GameController", "GameController");
		gameController.AddComponent<LevelLogicManager_JS>();
		gameController.AddComponent<ApplicationStateManager>();
		// The guards' shared sighting state; its alarm, music and sphere control are not run here.
		gameController.AddComponent<DoneLastPlayerSighting>().enabled = false;
		// The blood manager gets a particle object with an emitter and a drop object.
		BloodManager blood = gameController.AddComponent<BloodManager>();
		blood.bloodParticle = Add("BloodParticle");
		blood.bloodParticle.AddComponent<ParticleEmitter>();
		blood.bloodDrop_GO = Add("BloodDrop");
		// Only its Awake (which hands itself to the player's scripts) is wanted here: its Start and
		// Update run the level's objectives and end, which these tests do not build.
		gameController.AddComponent<LevelLogicManager>().enabled = false;
		// ShaderManager.Start hands the player's sphere to the gun, which then loads its first clip.
		gun.SetPlayerSphereCollider(Add("PlayerSphereCollider", null, player));
	}

	[Fact]
	public void LeftThumbMovesThePlayerAndRightThumbTurnsHim()
	{
		(Resources.Load("LeftJoystick") as GameObject).AddComponent<Joystick>();
		// The LeftJoystick resource gets its Joystick before the level is built, so the stick that
		// appears on a left-half touch has one.
		BuildLevel();

		// A left-half swipe from y 400 up to y 300: the finger moves up the screen, which the
		// stick reads as positive y and the motor turns into forward z velocity.
		HostInput.Swipe(200, 400, 200, 300);
		PlayerLoop.RunFrames(5);
		// The stick is read from the move controller after the frames because it exists only while
		// the touch is down.
		Joystick stick = player.GetComponent<PlayerMoveController>().joystickLeft;
		Assert.NotNull(stick);
		Assert.True(stick.position.y > 0.5f, "stick " + stick.position);
		Assert.True(body.velocity.z > 1f, "velocity " + body.velocity);
		Assert.True(anim.GetFloat("Speed") > 0.5f);
		PlayerLoop.RunFrames(6);
		// Unity's == reports a destroyed object as null, which Assert.Null would not detect, so
		// the check is written with ==.
		Assert.True(stick == null, "the stick outlives the touch");

		float yaw = swipe.yaw;
		// A 100 px rightward swipe on the right half must raise the yaw by more than 5 degrees,
		// and the player's own y rotation must follow it within a degree.
		HostInput.Swipe(700, 300, 800, 300);
		PlayerLoop.RunFrames(8);
		Assert.True(swipe.yaw > yaw + 5, "yaw " + swipe.yaw);
		// DeltaAngle handles wrap-around: a player at 359 degrees with a yaw of 1 gives 2, which
		// is out of range, rather than -358.
		Assert.InRange(Mathf.DeltaAngle(player.transform.eulerAngles.y, swipe.yaw), -1f, 1f);
		NoExceptions();
	}

	[Fact]
	public void LocomotionButtonSwitchesBetweenSneakAndWalk()
	{
		BuildLevel();
		GUITexture button = locomotion.GetComponent<GUITexture>();
		// The button's left edge is at 860 px, so taps at x 890 land inside it.
		Assert.Equal(860f, button.pixelInset.x);

		// The first tap switches to mode 1 and shows texture 0; the second goes back to mode 2
		// with texture 1.
		HostInput.Tap(890, 590);
		PlayerLoop.RunFrames(3);
		Assert.Equal(1, anim.GetInteger("LocomotionModeSelector"));
		Assert.Same(locomotion.textureVector[0], button.texture);

		HostInput.Tap(890, 590);
		PlayerLoop.RunFrames(3);
		Assert.Equal(2, anim.GetInteger("LocomotionModeSelector"));
		Assert.Same(locomotion.textureVector[1], button.texture);
		NoExceptions();
	}

	[Fact]
	public void AimedGunSpendsABulletOnTheGuardItHitsAndReloadsFromTheAmmo()
	{
		BuildLevel();
		GameObject guard = Make("Guard");
		guard.AddComponent<Animator>();
		// The guard's AI is only told that it was hit; its patrol is not run here.
		guard.AddComponent<NavMeshAgent>();
		guard.AddComponent<DoneEnemyAnimation>().enabled = false;
		DoneEnemyAI ai = guard.AddComponent<DoneEnemyAI>();
		ai.patrolWayPoints = new[] { Make("WayPoint").transform };
		ai.enabled = false;
		DoneEnemyHealth health = guard.AddComponent<DoneEnemyHealth>();
		// The guard is hit through a child tagged Enemy_Gun_Collider with a 2 x 4 x 2 box.
		GameObject body = Add("Body", "Enemy_Gun_Collider", guard);
		body.AddComponent<BoxCollider>().size = new Vector3(2, 4, 2);
		// Placed 10 units straight ahead of the camera, so a shot along the camera's forward
		// direction meets the box.
		guard.transform.position = cam.transform.position + cam.transform.forward * 10;
		// Three seconds for start-up: the gun must have loaded a full clip, and its clip count
		// must match the ammo stack of 2.
		PlayerLoop.RunSeconds(3);
		Assert.Equal(gun.bulletsPerClip, gun.bulletsLeft);
		Assert.Equal(ammo.stack, gun.clips);
		int total = gun.totalBullets;
		float before = health.health;

		// (890, 510) is the aim button; once aimMode is on, (890, 430) fires.
		HostInput.Tap(890, 510);
		PlayerLoop.RunFrames(3);
		Assert.True(Get<bool>(gun, "aimMode"));
		HostInput.Tap(890, 430);
		PlayerLoop.RunFrames(3);
		// One shot takes one round from the clip and one from the total, and applies the gun's
		// damage once.
		Assert.Equal(gun.bulletsPerClip - 1, gun.bulletsLeft);
		Assert.Equal(total - 1, gun.totalBullets);
		Assert.Equal(before - gun.damage, health.health);

		// Five more rounds still come out of the loaded clip: no clip leaves the ammo stack yet.
		for (int shot = 0; shot < 5; shot++)
		{
			HostInput.Tap(890, 430);
			// A second of play after each tap keeps every tap a separate shot.
			PlayerLoop.RunSeconds(1);
		}
		// One shot before the loop and five in it make six rounds spent.
		Assert.Equal(gun.bulletsPerClip - 6, gun.bulletsLeft);
		Assert.Equal(2, ammo.stack);

		// (790, 430) starts the reload; the extra half second past reloadTime lets it complete.
		HostInput.Tap(790, 430);
		PlayerLoop.RunSeconds(gun.reloadTime + 0.5f);
		Assert.Equal(gun.bulletsPerClip, gun.bulletsLeft);
		// The reload also writes the full clip into the equipment save state.
		Assert.Equal(gun.bulletsPerClip, GameObject.Find("EquipInventory").GetComponent<EquipmentInventoryContentSaveState>().gunBulletsLeft);
		NoExceptions();
	}

	// An object lying in front of the level camera (right of centre: a touch on the left half brings
	// up the movement stick), and a finger put down on it.
	static GameObject Lying(string name, float x)
	{
		GameObject item = Add(name);
		// A 0.5 box centred at (x, 0, 1.2); the tests use x from 0.2 to 0.7.
		item.transform.position = new Vector3(x, 0, 1.2f);
		item.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		return item;
	}

	void TapOn(Component item)
	{
		// WorldToScreenPoint measures y from the bottom of the screen while HostInput measures it
		// from the top, so y is flipped: on a 640 px high screen a point at y 200 is tapped at
		// 440.
		Vector3 p = cam.GetComponent<Camera>().WorldToScreenPoint(item.transform.position);
		HostInput.Tap(p.x, Screen.height - p.y);
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void TouchedItemGoesIntoTheInventoryUntilItIsFull()
	{
		BuildLevel();
		Inventory inventory = equipment.GetComponent<Inventory>();
		// The ammo is already in Contents, so a limit of 2 lets the pipe in and refuses the plank.
		inventory.MaxContent = 2;
		Item pipe = Lying("PFB_Weapon_Pipe", 0.2f).AddComponent<Item>();
		pipe.ID_Weapon = 5;
		Item plank = Lying("PFB_Weapon_Plank", 0.7f).AddComponent<Item>();
		plank.ID_Weapon = 6;
		// One frame lets the new colliders register before they are tapped.
		PlayerLoop.RunFrame();

		TapOn(pipe);
		// (xunit compares Transforms as collections of children, so membership is checked by reference)
		Assert.True(inventory.Contents.Contains(pipe.transform));
		Assert.True(equipment.GetComponent<InventoryDisplay>().UpdatedList.Contains(pipe.transform));
		// The picked pipe's ID 5 goes into the equipment save state.
		Assert.Contains(5, GameObject.Find("EquipInventory").GetComponent<EquipmentInventoryContentSaveState>().InventoryContentID);
		// A picked item is deactivated, not destroyed.
		Assert.False(pipe.gameObject.activeSelf);

		TapOn(plank);
		Assert.False(inventory.Contents.Contains(plank.transform));
		Assert.True(plank.gameObject.activeSelf);
		// The refused plank stays active and sets its private drawInventoryFullWrites flag, which
		// Get reads.
		Assert.True(Get<bool>(plank, "drawInventoryFullWrites"));
		NoExceptions();
	}

	[Fact]
	public void InventoryButtonOpensTheMenuBarAndBackClosesItSoItemsCanBePickedAgain()
	{
		// BACK sits on the left half, where a touch also brings up the movement stick.
		(Resources.Load("LeftJoystick") as GameObject).AddComponent<Joystick>();
		BuildLevel();
		// UO_Inventory goes on the object tagged MenuInventory, the ItemInventory object from
		// BuildScene.
		UO_Inventory items = GameObject.FindGameObjectWithTag("MenuInventory").AddComponent<UO_Inventory>();
		items.UO_items = new[] { new UO_ItemClass { ID = 0 } };
		// One count slot, matching the single item type with ID 0.
		playerInfo.GetComponent<ItemInventoryContentSaveState>().ItemNumbers = new int[1];
		TitleScene.HudButton("InventoryButton", null, new Rect(100, 300, 64, 64)).AddComponent<InventoryButton>();
		GameObject menu = Add("MenuSelectionBar");
		SelectionBarMenu bar = menu.AddComponent<SelectionBarMenu>();
		// The texture is named so that its DrawTexture entry in GUI.Drawn can be matched by name.
		bar.inventoryButtonTextureON = new Texture2D(1, 1) { name = "InventoryON" };
		menu.AddComponent<WindowsMenuManager>();
		UO_Item medikit = Lying("Medikit", 0.2f).AddComponent<UO_Item>();
		medikit.item = new UO_ItemClass { ID = 0 };
		PlayerLoop.RunFrame();

		HostInput.Tap(890, 270);
		PlayerLoop.RunFrames(2);
		// The BACK button is logged at (0, 0), 160 x 80; the later tap at (80, 40) is its centre.
		Assert.Contains("Button [0,0,160,80] \"BACK\"", GUI.Drawn);
		Assert.Contains("DrawTexture [320,0,160,80] InventoryON", GUI.Drawn);
		TapOn(medikit);
		// While the menu bar is open a tap on the medikit picks nothing, so the count stays 0.
		Assert.Equal(0, items.UO_items[0].numberOfItem);

		HostInput.Tap(80, 40);
		PlayerLoop.RunFrames(2);
		Assert.DoesNotContain(GUI.Drawn, l => l.Contains("\"BACK\""));
		TapOn(medikit);
		// Once the bar is closed, the same tap picks the medikit.
		Assert.Equal(1, items.UO_items[0].numberOfItem);
		NoExceptions();
	}

	[Fact]
	public void ATappedKeyLandsInItsInventory()
	{
		BuildLevel();
		NUSO_Inventory keys = GameObject.FindGameObjectWithTag("MenuInventory").AddComponent<NUSO_Inventory>();
		keys.NUSO_items = new NUSO_ItemClass[6];
		// Six slots, where slot i holds tipology (NUSO_Tipology)i, each with room for one.
		for (int i = 0; i < 6; i++) keys.NUSO_items[i] = new NUSO_ItemClass { itemTipology = (NUSO_Tipology)i, maxNumber = 1 };
		NUSO_Item key = Lying("Key", 0.5f).AddComponent<NUSO_Item>();
		key.item = new NUSO_ItemClass { itemTipology = NUSO_Tipology.key };
		PlayerLoop.RunFrame();

		TapOn(key);
		// The key lands in slot 0, the slot whose tipology is (NUSO_Tipology)0.
		Assert.Equal(1, keys.NUSO_items[0].numberOfItem);
		// Unity's == reports the picked key, now destroyed, as null.
		Assert.True(key == null);
		NoExceptions();
	}
}
