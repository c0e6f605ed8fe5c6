/*
 * Builds the tutorial level by hand when it is loaded, then drives it through touch, button
 * messages and direct calls. The tests check throwing a brick and its noise drawing the guard,
 * taking over the guard with the brain chip, and throwables leaving the equipment once used up.
 * BuildLevel registers BuildScene plus an optional extra setup, loads the scene, then equips the
 * brick as the title's load would. The tests read the fields BuildScene fills. ThrowablePrefab and
 * LandsAndTheGuardSearchesThere are internal static so other test classes can reuse them.
 */
using UnityEngine;
using Xunit;

// The tutorial level's player with his weapon selector, fire and throw buttons, a brick equipped as
// throwable, and one guard patrolling beyond where the brick lands.
public class ThrowableTests : EngineTest
{
	/// <summary>
	/// Filled by BuildScene during BuildLevel; null before it.
	/// </summary>
	GameObject player, equipment, weaponButtons, aimingPoint;
	Item brick;
	DoneEnemyAI guard;

	// A thrown object as its prefab is made: body, collider switched on after the throw, the noise
	// sphere that collects the guards around it.
	internal static GameObject ThrowablePrefab(string name, string hitSound, bool exploding = false)
	{
		GameObject prefab = Resources.Load("Throwables/" + name) as GameObject;
		prefab.AddComponent<Rigidbody>();
		prefab.AddComponent<BoxCollider>().enabled = false;
		ThrowedMeleeDistractionCollisions collisions = prefab.AddComponent<ThrowedMeleeDistractionCollisions>();
		// hitSound names a UsefullResources field; BuildScene gives throwBrickHitGround and
		// throwExplosiveDistractionHitGround a clip.
		collisions.hitSomethingAudioEffectName = hitSound;
		collisions.isExplodingDistraction = exploding;
		// Made a child of the prefab so that it travels with every thrown copy.
		GameObject noise = Add("NoiseSphere", null, prefab);
		noise.AddComponent<SphereCollider>().isTrigger = true;
		noise.AddComponent<StealthEnemyCollector>();
		return prefab;
	}

	void BuildScene()
	{
		GameObject info = Make("PlayerInformation", "PlayerInformation");
		info.AddComponent<PlayerInformation>();
		MeleeWeaponResistanceSave resistance = info.AddComponent<MeleeWeaponResistanceSave>();
		// Resistance is kept per weapon ID, and index 3 is the brick. One throw takes it from 2 to
		// 1, and at 1 the next throw breaks the brick, as the used-up test shows.
		resistance.meleeWeaponResistance[3] = 2;
		resistance.meleeWeaponStunTimeFloat[3] = 15;
		BoosterSaveState boosters = info.AddComponent<BoosterSaveState>();
		info.AddComponent<ChipLevelSaveState>().chipInformation = new[] { new ChipInformation(), new ChipInformation(), new ChipInformation() };
		info.AddComponent<ItemInventoryContentSaveState>();
		Add("ItemInventory", "MenuInventory");
		info.AddComponent<PlayerLevelManager>();
		GameObject usefull = Make("UsefullScripts", "UsefullScripts");
		usefull.AddComponent<GlobalAspectRatioGuiManager_C>();
		usefull.AddComponent<SaveGameController>();
		usefull.AddComponent<GetWWWTimeCS>();
		UsefullResources sounds = usefull.AddComponent<UsefullResources>();
		// The chained assignment gives all three fields one shared AudioClip.
		sounds.throwBrickHitGround = sounds.throwExplosiveDistractionHitGround = sounds.enemyHitted = new AudioClip();
		Make("CreateItemManager", "CreateItemManager").AddComponent<CreateItemManager>();
		equipment = Add("EquipmentPage", "MenuEquipmentPage");
		equipment.AddComponent<Inventory>();
		equipment.AddComponent<InventoryDisplay>();
		equipment.AddComponent<Character>();
		equipment.AddComponent<CharacterEquipmentCheck>();
		// The saved contents hold IDs 1 and 3, the gun and the brick set up below.
		Add("EquipInventory", "EquipInventoryContentForSave").AddComponent<EquipmentInventoryContentSaveState>().InventoryContentID = new[] { 1, 3 };
		// The other weapon prefabs exist under the equipment page with no ID set.
		foreach (string prefab in new[] { "Knife", "DonaldDistraction", "FireAxe", "Pipe", "Plank", "ShotGun", "ShotgunAmmo", "GunAmmo" })
			Add("PFB_Weapon_" + prefab, null, equipment).AddComponent<Item>();
		Item gunItem = Add("PFB_Weapon_Gun9mm", null, equipment).AddComponent<Item>();
		gunItem.ID_Weapon = 1;
		// The gun is equipped in armor slot 0. The brick stays in the inventory until BuildLevel's
		// UseItem puts it in slot 1, the slot the used-up test sees emptied.
		equipment.GetComponent<Character>().ArmorSlot[0] = gunItem;
		brick = Add("PFB_Weapon_Brick", null, equipment).AddComponent<Item>();
		brick.ID_Weapon = 3;
		equipment.GetComponent<Inventory>().Contents = new[] { brick.transform };
		LevelScene.LevelObjects();
		// A box 100 m square and 1 m thick, centered at y = -0.5, so its top is at y = 0, where
		// the aim point must land.
		Add("Ground").AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		GameObject.Find("Ground").transform.position = new Vector3(0, -0.5f, 0);

		GameObject cam = Make("PlayerCamera", "MainCamera");
		cam.transform.position = new Vector3(0.8f, 2.5f, -2);
		Camera camera = cam.AddComponent<Camera>();
		aimingPoint = Add("AimingPoint");
		aimingPoint.AddComponent<MeshRenderer>();
		Add("GO_Weapons").AddComponent<WeaponGameObjectReference>();
		GunM9 gun = Add("GO_GunM9").AddComponent<GunM9>();
		gun.inventoryDisplay = equipment.GetComponent<InventoryDisplay>();
		gun.GO_Weapons = GameObject.Find("GO_Weapons");
		gun.shootEffect_GO = Add("ShootEffect", null, gun.gameObject);
		Shotgun shotgun = Add("GO_Shotgun").AddComponent<Shotgun>();
		shotgun.inventoryDisplay = gun.inventoryDisplay;
		shotgun.GO_Weapons = gun.GO_Weapons;

		player = LevelScene.StealthPlayer(boosters);
		Animator anim = player.GetComponent<Animator>();
		anim.SetInteger("LocomotionModeSelector", 2);
		PlayerControlTests.DrivingControls(player, cam);
		gun.anim = anim;
		ButtonSelectionManager selection = LevelScene.Hud(player, cam);
		// The equipment the main screen handed over: the gun, and the brick as throwable.
		player.GetComponent<EquippedWeaponAndItems>().equippedMeleeWeapon = 3;
		weaponButtons = selection.gameObject;
		GameObject throwButton = selection.buttonWeaponDistractionThrow;
		ShootModeButton shootMode = selection.shootModeButton.GetComponent<ShootModeButton>();
		LocomotionModeButton locomotion = GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>();
		FireButton fire = shootMode.fireButton;
		ThrowMeleeButton throwMelee = throwButton.AddComponent<ThrowMeleeButton>();
		throwMelee.playerCamera = camera;
		// ~0 lets the aiming ray hit every layer, the ground included.
		throwMelee.throwLayerMask = ~0;
		throwMelee.aimingPoint = aimingPoint;
		throwMelee.locomotionModeButton = locomotion;
		throwMelee.shootModeButton = shootMode;
		DistractionAttackButton distraction = throwMelee.distractionAttackButton = throwButton.AddComponent<DistractionAttackButton>();
		distraction.aimingPoint = aimingPoint;
		// The chained assignment makes the fire, shoot-mode and locomotion buttons share one
		// DistractionAttackButton.
		fire.throwManager = shootMode.distractionAttackButton = locomotion.distractionAttackButton = distraction;
		ThrowEquippedWeaponManager thrower = player.AddComponent<ThrowEquippedWeaponManager>();
		// Brick ID 3 and explosive ID 7 match the ID_Weapon given to the brick here and to the
		// bomb in the used-up test.
		thrower.brickID = 3; thrower.plankID = 4; thrower.pipeID = 5; thrower.fireAxeID = 6; thrower.explosiveDistractionID = 7;
		thrower.throwPoint = Add("ThrowPoint", null, player).transform;
		thrower.throwPoint.localPosition = new Vector3(0.3f, 1.6f, 0.3f);
		// A 0.3 s delay before the throw; the tests wait 0.5 s after the tap before looking for
		// the clone.
		thrower.throwAnimDelay = 0.3f;
		thrower.brickRanges = new float[] { 10, 10, 10, 10 };
		thrower.brickObject = ThrowablePrefab("ThrowedBrick", "throwBrickHitGround");
		gun.SetPlayerSphereCollider(LevelScene.PlayerSphere(player));

		GameObject gameController = LevelScene.GuardsGameController();
		gameController.GetComponent<LevelLogicManager>().enabled = false;
		GameObject.Find("BloodParticle").AddComponent<ParticleEmitter>();

		// A guard on its only waypoint 20 m ahead, looking away from the player.
		guard = LevelScene.Guard(new Vector3(0, 0, 20), new Vector3(0, 0, 20));
		guard.GetComponent<DoneEnemyShooting>().shootingLayerMask = 0;  // its shots hit nothing: the player is not under fire here
	}

	void BuildLevel(System.Action more = null)
	{
		// more runs inside the scene build, after BuildScene, so it can use player, equipment and
		// guard.
		Application.RegisterScene("FirstLevel_Tutorial_Final", () => { BuildScene(); more?.Invoke(); });
		Application.LoadLevel("FirstLevel_Tutorial_Final");
		PlayerLoop.RunFrames(2);
		// What the title's load does (the saved equipment is put on) and the player's option that
		// turns auto-fire off.
		equipment.GetComponent<Character>().UseItem(brick, 1, true);
		GameObject.Find("ButtonFire").SendMessage("AutoFireOption", false);
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void ThrownBrickLandsAndItsNoiseSendsTheGuardToCheck()
	{
		BuildLevel();
		// The player looks a little down, takes the brick on the selector and aims at the ground.
		HostInput.Swipe(700, 200, 700, 240);
		// Eight frames for the swipe's turn to take effect.
		PlayerLoop.RunFrames(8);
		weaponButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(3);
		Vector3 aimed = aimingPoint.transform.position;
		// The aim lands on the ground 8 to 17 m ahead, at height 0 to three decimals.
		Assert.InRange(aimed.z, 8f, 17f);
		Assert.Equal(0f, aimed.y, 3);

		HostInput.Tap(890, 430);
		// Half a second covers the 0.3 s throw delay, so the clone exists and is moving forward.
		PlayerLoop.RunSeconds(0.5f);
		GameObject thrown = GameObject.Find("ThrowedBrick(Clone)");
		Assert.NotNull(thrown);
		Assert.True(thrown.GetComponent<Rigidbody>().velocity.z > 1, "velocity " + thrown.GetComponent<Rigidbody>().velocity);
		Assert.Equal(1, GameObject.Find("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>().meleeWeaponResistance[3]);

		LandsAndTheGuardSearchesThere(thrown, aimed, guard);
		// (Once there, the guard turns round and sees the player standing in the open.)
		float closest = float.MaxValue;
		// Each sample is taken before its 0.1 s step. The 50 samples follow the guard for about 5
		// s and keep its closest distance to the spot.
		for (int i = 0; i < 50; i++, PlayerLoop.RunSeconds(0.1f))
			closest = Mathf.Min(closest, Vector3.Distance(guard.transform.position, aimed));
		Assert.True(closest < 1, "closest " + closest);
		NoExceptions();
	}

	// A thrown object's flight: over the spot, where the guard goes on patrolling, then down on the
	// ground, and the guard searches where it lands.
	internal static void LandsAndTheGuardSearchesThere(GameObject thrown, Vector3 spot, DoneEnemyAI guard)
	{
		// Placing the object by hand keeps the check independent of its flight. At 3 m up the
		// guard keeps patrolling; at 0.2 m up it turns to search, with its last sighting within
		// 0.5 m of the spot.
		thrown.transform.position = spot + Vector3.up * 3;
		PlayerLoop.RunFrames(3);
		Assert.Equal(DoneEnemyAI.EnemyActions.patrol, guard.actualEnemyAction);
		thrown.transform.position = spot + Vector3.up * 0.2f;
		PlayerLoop.RunFrames(2);
		Assert.Equal(DoneEnemyAI.EnemyActions.search, guard.actualEnemyAction);
		Assert.True(Vector3.Distance(guard.enemySight.personalLastSighting, spot) < 0.5f, "checks " + guard.enemySight.personalLastSighting);
	}

	[Fact]
	public void TappingTheGuardWithTheBrainChipOnHandsItToThePlayer()
	{
		// With the guard on layer 9 and the touch mask holding only that layer, the tap's ray
		// picks the guard. The 30 m selection reach covers its 20 m distance.
		const int enemyLayer = 9;
		ShaderManager chips = null;
		PlayerVisibilityManager visibility = null;
		(Resources.Load("LeftJoystick") as GameObject).AddComponent<Joystick>();
		BuildLevel(() =>
		{
			chips = GameObject.Find("PlayerSphereCollider").AddComponent<ShaderManager>();
			visibility = GameObject.FindGameObjectWithTag("GameController").AddComponent<PlayerVisibilityManager>();
			guard.gameObject.layer = enemyLayer;
			TouchLogic touch = player.GetComponent<TouchLogic>();
			touch.OnlyEnemyLayerMask = 1 << enemyLayer;
			touch.selectionDistanceForEnemyBrain = 30;
			// The brain chip (ID 7) equipped, one owned.
			GameObject info = GameObject.Find("PlayerInformation");
			info.GetComponent<PlayerLevelManager>().levelDrivenMaxNumberOfChip = 1;
			// Nine item counts, so index 7 (the brain chip) exists; one is owned, and the player's
			// first item slot holds it, with the other two at -1.
			info.GetComponent<ItemInventoryContentSaveState>().ItemNumbers = new int[9];
			info.GetComponent<ItemInventoryContentSaveState>().ItemNumbers[7] = 1;
			player.SendMessage("SetEquippedItemsID", new[] { 7, -1, -1 });
		});
		// Brain selection is turned on before tapping the guard's screen point, 1 m above its
		// feet, with y flipped to count from the top.
		chips.BrainSelectionActivated();
		Vector3 onGuard = Camera.main.WorldToScreenPoint(guard.transform.position + Vector3.up);
		HostInput.Tap(onGuard.x, Screen.height - onGuard.y);
		PlayerLoop.RunFrames(2);
		TakeControlOfGuardManager host = player.GetComponent<TakeControlOfGuardManager>();
		Animator guardAnimator = guard.GetComponent<Animator>();
		// In control: the guard's Animator is the one driven, by the locomotion button too, its AI
		// is off, and the player is hidden and not visible.
		Assert.Same(guardAnimator, host.actualControlledGuardAnimator);
		Assert.True(host.playerCannotBeDiscovered);
		Assert.False(guard.enabled);
		Assert.Same(guardAnimator, GameObject.Find("ButtonLocomotionMode").GetComponent<LocomotionModeButton>().anim);
		Assert.True(player.GetComponent<HideEscapeController>().playerIsHidden);
		Assert.False(visibility.playerIsVisible);

		// The release button, in its brain-host state, gives the player back his controls.
		ReleaseActionsManager release = GameObject.Find("ButtonReleaseAction").GetComponent<ReleaseActionsManager>();
		Assert.Equal(ReleaseActionsManager.ReleaseActionState.ExitBrainHost, release.releaseActionState);
		// This tap releases the guard. Afterwards its AI is back, nothing is controlled, and the
		// release button's texture is hidden.
		HostInput.Tap(790, 590);
		PlayerLoop.RunFrames(2);
		Assert.Null(host.actualControlledGuardAnimator);
		Assert.False(host.playerCannotBeDiscovered);
		Assert.True(guard.enabled);
		Assert.False(release.GetComponent<GUITexture>().enabled);
		NoExceptions();
	}

	[Fact]
	public void UsedUpThrowablesLeaveTheEquipment()
	{
		Item bomb = null;
		BuildLevel(() =>
		{
			player.GetComponent<ThrowEquippedWeaponManager>().explosiveDistractionObject = ThrowablePrefab("ThrowedBomb", "throwExplosiveDistractionHitGround", true);
			// Resistance 1 makes the brick's single throw its last.
			GameObject.Find("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>().meleeWeaponResistance[3] = 1;
			bomb = Add("PFB_Weapon_DonaldDistraction_Held", null, equipment).AddComponent<Item>();
			bomb.ID_Weapon = 7;
			bomb.stackable = true;
			bomb.stack = 1;
			equipment.GetComponent<Inventory>().Contents = new[] { brick.transform, bomb.transform };
			EquipmentInventoryContentSaveState save = GameObject.Find("EquipInventory").GetComponent<EquipmentInventoryContentSaveState>();
			// The saved contents and the count of one bomb match the inventory set just above.
			save.InventoryContentID = new[] { 1, 3, 7 };
			save.distraction7Number = 1;
			player.GetComponent<EquippedWeaponAndItems>().equippedDistractionWeapon = 7;
		});
		Character character = equipment.GetComponent<Character>();
		CharacterEquipmentCheck check = equipment.GetComponent<CharacterEquipmentCheck>();
		// The bomb goes in slot 2, the slot emptied after its throw, and the check's count is set
		// to the one bomb.
		character.UseItem(bomb, 2, true);
		check.SetDistraction7Count(1);
		EquipmentInventoryContentSaveState saved = GameObject.Find("EquipInventory").GetComponent<EquipmentInventoryContentSaveState>();

		// The brick's last use breaks it.
		weaponButtons.SendMessage("ButtonClicked");
		// Three frames for the brick to be picked; the tap then throws it.
		PlayerLoop.RunFrames(3);
		HostInput.Tap(890, 430);
		PlayerLoop.RunSeconds(0.5f);
		Assert.NotNull(GameObject.Find("ThrowedBrick(Clone)"));
		// The broken brick leaves slot 1, the equipped melee IDs and the saved contents.
		Assert.Null(character.ArmorSlot[1]);
		Assert.Equal(0, check.meleeIDWeaponEquipped);
		Assert.Equal(0, saved.equippedMeleeID);
		Assert.DoesNotContain(3, saved.InventoryContentID);

		// The only explosive distraction is thrown once, and then there is none left.
		weaponButtons.SendMessage("ButtonLongClicked");
		PlayerLoop.RunFrame();
		// The long click opened the selector; its second button picks the bomb.
		weaponButtons.GetComponent<ButtonSelectionManager>().buttonSelection[1].SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(3);
		HostInput.Tap(890, 430);
		PlayerLoop.RunSeconds(0.5f);
		GameObject.Find("ThrowedBomb(Clone)").transform.position = Vector3.forward * 10;
		Assert.Null(character.ArmorSlot[2]);
		Assert.Equal(0, saved.distraction7Number);
		Assert.Equal(0, saved.equippedDistractionID);
		Assert.DoesNotContain(7, saved.InventoryContentID);
		Assert.Equal(0, check.distraction7NumberInInventory);
		// With no bomb left this tap throws nothing, so exactly one bomb clone exists.
		HostInput.Tap(890, 430);
		PlayerLoop.RunSeconds(0.5f);
		Assert.Single(Object.FindObjectsOfType<ThrowedMeleeDistractionCollisions>(), t => t.name == "ThrowedBomb(Clone)");
		NoExceptions();
	}
}
