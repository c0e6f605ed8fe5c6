/*
 * Shared scene builders for the level tests: each one creates the named and tagged objects and
 * wires the components that the level scripts look up. Build makes a complete mission level in one
 * call and returns its GameController. The other helpers (level objects, stealth player,
 * equipment, swipe controls, player sphere, guard GameController, HUD, guard) are pieces that
 * tests such as LevelFlowTests combine themselves. Order matters: Equipment needs the
 * UsefullScripts-tagged object to exist, and Hud needs the two gun objects that Equipment creates.
 */
using System.Linq;
using UnityEngine;

// A mission level as the level scenes lay it out: the persistent player roots and the GameController;
// and the parts of a stealth level that several tests build alike.
public static class LevelScene
{
	/// <summary>
	/// The touch-control layer. Taps use the mask 1 &lt;&lt; 8 = 256, so only colliders on this
	/// layer react.
	/// </summary>
	public const int TouchControlLayer = 8;

	/// <summary>
	/// Forwards to TitleScene.Obj, so both scenes create names, tags and parents the same way.
	/// </summary>
	public static GameObject Obj(string name, string tag = null, GameObject parent = null) { return TitleScene.Obj(name, tag, parent); }

	/// <summary>
	/// With sniper true the level's logic is marked as a sniper level and no radar is made.
	/// Otherwise the stealth radar is added.
	/// </summary>
	public static GameObject Build(bool sniper)
	{
		GameObject info = Obj("PlayerInformation", "PlayerInformation");
		info.AddComponent<PlayerInformation>();
		BoosterSaveState boosters = info.AddComponent<BoosterSaveState>();
		Obj("UsefullScripts", "UsefullScripts").AddComponent<SaveGameController>();
		// Called after UsefullScripts exists, since Equipment finds it by tag. It must also come
		// before Hud further down, which needs the guns Equipment makes.
		Equipment(info);

		GameObject player = Obj("Player", "Player");
		player.AddComponent<Animator>();
		player.AddComponent<CapsuleCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		GameObject offset = Obj("PlayerCameraOffset");
		offset.transform.parent = player.transform;
		offset.AddComponent<HealthBloodOnSceen>();
		GameObject camera = Obj("MainCamera", "MainCamera");
		camera.AddComponent<Camera>();
		camera.transform.parent = offset.transform;
		// The camera sits 1.7 m up and 2 m behind the offset, which is a child of the player. That
		// height matches the head sphere the guards look for.
		camera.transform.localPosition = new Vector3(0, 1.7f, -2);
		GameObject head = Obj("PlayerHeadForEnemies");
		head.transform.parent = player.transform;
		head.transform.localPosition = new Vector3(0, 1.7f, 0);
		head.AddComponent<SphereCollider>().radius = 0.3f;
		SwipeRotation swipe = player.AddComponent<SwipeRotation>();
		swipe.cameraOffsetTransform = offset.transform;
		swipe.radarTargetTransform = Obj("RadarTarget").transform;
		swipe.playerCamera = camera.transform;
		player.AddComponent<TakeControlOfGuardManager>();
		player.AddComponent<HideEscapeController>();
		player.AddComponent<StrengthController>();
		player.AddComponent<AnimationControllerAndSync>();
		DonePlayerHealth health = player.AddComponent<DonePlayerHealth>();
		health.strengthController = player.GetComponent<StrengthController>();
		health.boosterSaveState = boosters;
		// The open-world reward roll made on the main screen travels with the persistent player.
		ActualMissionData mission = player.AddComponent<ActualMissionData>();
		mission.openWorldPossibleItemsList.Add(0);
		mission.openWorldPossibleItemsTextureList.Add(new Texture2D(1, 1));
		mission.openWorldPossibleItemsNameList.Add("Knife");
		TouchLogic touch = player.AddComponent<TouchLogic>();
		touch.playerCamera = camera.GetComponent<Camera>();
		touch.TouchControlLayerMask = 1 << TouchControlLayer;
		// The swipe controls and tap reading share one TouchLogic, which casts through the main
		// camera onto the touch-control layer only.
		swipe.touchLogic = touch;
		Obj("Player_Controller");
		foreach (string name in new[] { "LevelEndedScene", "LevelEndedButton", "CinematicCamera", "LevelEndedCamera", "BackGround", "PlayerSphereCollider" })
			Obj(name);
		GameObject.Find("CinematicCamera").AddComponent<Camera>();
		GameObject.Find("LevelEndedCamera").AddComponent<Camera>();
		GameObject.Find("BackGround").AddComponent<MeshRenderer>();
		GameObject.Find("PlayerSphereCollider").AddComponent<SphereCollider>();
		Hud(player, camera);
		foreach (string bar in new[] { "BarEnergy", "BarMentalHealth", "BarStrength", "LivesBar" })
			Obj(bar).AddComponent<EnergyBar>();

		GameObject gc = Obj("GameController", "GameController");
		GameObject objective = Obj("Objective_1");
		objective.transform.parent = gc.transform;
		// A single objective, which is a child of the GameController, with the English text
		// "Survive".
		LevelLogicManager logic = gc.AddComponent<LevelLogicManager>();
		logic.isSniperLevel = sniper;
		logic.levelObjectiveList = new[] { new LevelObjective { levelObjective = objective, ENG_levelObjectiveText = "Survive" } };
		gc.AddComponent<EndLevelController>();
		gc.AddComponent<ActiveEnemyManager>();
		DoneLastPlayerSighting sighting = gc.AddComponent<DoneLastPlayerSighting>();
		gc.AddComponent<AudioSource>();
		// The two music sources are separate named objects here, not extra sources on the
		// GameController as in GuardsGameController.
		sighting.panicAudio = Obj("PanicMusic").AddComponent<AudioSource>();
		sighting.shootingModeAudio = Obj("ShootingMusic").AddComponent<AudioSource>();
		gc.AddComponent<GuardMainManager>();
		gc.AddComponent<DialogueSystem>();
		gc.AddComponent<SpokenAudioController>().spokeAudioSource = Obj("SpokenAudio").AddComponent<AudioSource>();
		gc.AddComponent<OnScreenArrowPositionHelper>();
		Obj("CoverFinder", "HELPER_CoverFinder");
		gc.AddComponent<ClimaticManager>();
		gc.AddComponent<InGameUpperBarManager>();
		gc.AddComponent<ApplicationStateManager>();
		Obj("EndLevelPoint");
		if (!sniper) Obj("Radar").AddComponent<dfRadarMain>();
		return gc;
	}

	// The objects of a stealth level that its scripts only look up: the energy bars, the end-of-level
	// scene and cameras, the player's hidden mesh and the guards' cover finder.
	public static void LevelObjects()
	{
		foreach (string bar in new[] { "BarEnergy", "BarMentalHealth", "BarStrength" })
			Obj(bar).AddComponent<EnergyBar>();
		Obj("PlayerCameraOffset").AddComponent<HealthBloodOnSceen>();
		foreach (string name in new[] { "Player_Controller", "EndLevelPoint", "LevelEndedScene" })
			Obj(name);
		Obj("CinematicCamera").AddComponent<Camera>();
		Obj("LevelEndedCamera").AddComponent<Camera>();
		Obj("Cappello").AddComponent<MeshRenderer>();
		Obj("BackGround").AddComponent<MeshRenderer>();
		Obj("LevelEndedButton").AddComponent<Animation>();
		Obj("PlayerMesh", "PlayerMesh_Hidden").AddComponent<SkinnedMeshRenderer>().materials = Enumerable.Range(0, 10).Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
		Obj("CoverFinder", "HELPER_CoverFinder").AddComponent<FindBestCoverAroundTarget>().guardDefendantDestinationPoint = Obj("GuardDefendantDestination");
	}

	// The stealth player as the guards and the GameController find him: body, head, health, hiding and dress.
	public static GameObject StealthPlayer(BoosterSaveState boosters)
	{
		GameObject player = Obj("Player", "Player");
		player.AddComponent<CapsuleCollider>().center = Vector3.up;
		player.AddComponent<Rigidbody>().isKinematic = true;
		player.AddComponent<Animator>();
		// The head child is at 1.7 m, the same height Build uses, for the guards' sight checks.
		Obj("PlayerHeadForEnemies", null, player).transform.localPosition = new Vector3(0, 1.7f, 0);
		DonePlayerHealth health = player.AddComponent<DonePlayerHealth>();
		health.strengthController = player.AddComponent<StrengthController>();
		health.boosterSaveState = boosters;
		player.AddComponent<HideEscapeController>();
		// Two 1x1 textures as the normal dress list.
		player.AddComponent<PlayerDressChangementManager>().normalDressTextureList = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1) };
		player.AddComponent<ActualMissionData>();
		player.AddComponent<TakeControlOfGuardManager>();
		return player;
	}

	// The persistent profile and equipment that the touch HUD and the guns read: the screen scaling,
	// the level, melee and item saves, the equipment page and its save, the weapon pick-ups and the two guns.
	public static void Equipment(GameObject info)
	{
		GameObject usefull = GameObject.FindGameObjectWithTag("UsefullScripts");
		usefull.AddComponent<GlobalAspectRatioGuiManager_C>();
		usefull.AddComponent<GetWWWTimeCS>();
		info.AddComponent<PlayerLevelManager>();
		info.AddComponent<MeleeWeaponResistanceSave>();
		info.AddComponent<ItemInventoryContentSaveState>();
		Obj("ItemInventory", "MenuInventory");
		GameObject equipment = Obj("MenuEquipmentPage", "MenuEquipmentPage");
		equipment.AddComponent<CharacterEquipmentCheck>();
		equipment.AddComponent<Character>();
		InventoryDisplay inventory = equipment.AddComponent<InventoryDisplay>();
		Obj("EquipInventoryContentForSave", "EquipInventoryContentForSave").AddComponent<EquipmentInventoryContentSaveState>();
		// One empty pick-up object per weapon, each named "PFB_Weapon_" plus the weapon name.
		foreach (string w in new[] { "Knife", "Brick", "DonaldDistraction", "FireAxe", "Gun9mm", "GunAmmo", "Pipe", "Plank", "ShotGun", "ShotgunAmmo" })
			Obj("PFB_Weapon_" + w);
		GameObject weapons = Obj("GO_Weapons");
		weapons.AddComponent<WeaponGameObjectReference>();
		// The array is typed GunM9 and holds a Shotgun too, so Shotgun derives from GunM9. Both
		// guns share the equipment page's display and the weapons root.
		foreach (GunM9 gun in new[] { Obj("GO_GunM9").AddComponent<GunM9>(), Obj("GO_Shotgun").AddComponent<Shotgun>() })
		{
			gun.inventoryDisplay = inventory;
			gun.GO_Weapons = weapons;
		}
	}

	// The player's look controls: SwipeRotation turning the camera pivot, TouchLogic reading taps through the camera.
	public static SwipeRotation SwipeControls(GameObject player, GameObject cam)
	{
		SwipeRotation swipe = player.AddComponent<SwipeRotation>();
		swipe.cameraOffsetTransform = Obj("PlayerCameraPivot", null, player).transform;
		// One camera transform serves as the swipe camera, the player camera and the camera used
		// in cover.
		swipe.cameraTransform = swipe.playerCamera = swipe.playerCameraCovered = cam.transform;
		swipe.radarTargetTransform = Obj("RadarTarget").transform;
		swipe.touchLogic = player.AddComponent<TouchLogic>();
		swipe.touchLogic.playerCamera = cam.GetComponent<Camera>();
		return swipe;
	}

	// The player's sphere in which the guards are seen and heard.
	public static GameObject PlayerSphere(GameObject player)
	{
		GameObject sphere = Obj("PlayerSphereCollider", null, player);
		SphereCollider sphereCollider = sphere.AddComponent<SphereCollider>();
		sphereCollider.radius = 15;
		sphereCollider.isTrigger = true;
		// The sphere is a 15 m trigger with its own kinematic rigidbody, which Unity needs on one
		// side before trigger events fire.
		sphere.AddComponent<Rigidbody>().isKinematic = true;
		sphere.AddComponent<PlayerEnemySight_Optim>();
		return sphere;
	}

	// The GameController of the tutorial level with what the guards use: the shared sighting, the level
	// logic, the enemy culling, spoken audio, bullet time and blood.
	public static GameObject GuardsGameController()
	{
		GameObject gameController = Obj("GameController", "GameController");
		gameController.AddComponent<AudioSource>();
		DoneLastPlayerSighting sighting = gameController.AddComponent<DoneLastPlayerSighting>();
		// A sighting reset wait of 5, and visibility limits of 120 degrees of view, 60 m in front
		// and 30 m behind.
		sighting.waitTimeForResetGlobalPosition = 5;
		sighting.panicAudio = gameController.AddComponent<AudioSource>();
		sighting.shootingModeAudio = gameController.AddComponent<AudioSource>();
		gameController.AddComponent<LevelLogicManager>().tutorialLevel = true;
		gameController.AddComponent<GuardMainManager>();
		gameController.AddComponent<EndLevelController>();
		ActiveEnemyManager culling = gameController.AddComponent<ActiveEnemyManager>();
		culling.playerFieldOfViewAngle = 120;
		culling.frontVisibleDistance = 60;
		culling.backVisibleDistance = 30;
		SpokenAudioController spoken = gameController.AddComponent<SpokenAudioController>();
		spoken.spokeAudioSource = gameController.AddComponent<AudioSource>();
		// One enemy-hit clip, so a pick from this list always finds a clip.
		spoken.enemyHit = new AudioClip[] { new AudioClip() };
		gameController.AddComponent<BulletTimeController>();
		gameController.AddComponent<ApplicationStateManager>();
		gameController.AddComponent<OnScreenArrowPositionHelper>();
		BloodManager blood = gameController.AddComponent<BloodManager>();
		blood.bloodParticle = Obj("BloodParticle");
		blood.bloodDrop_GO = Obj("BloodDrop");
		gameController.AddComponent<SfxManager>();
		gameController.AddComponent<DoneHashIDs>();
		gameController.AddComponent<LevelLogicManager_JS>();
		return gameController;
	}

	// The persistent touch HUD that a level's start sets up from the player's equipment (the 9 mm gun
	// and no items, as the main screen left them): the crosshair the guns aim through, the
	// shoot-mode, fire, reload, locomotion and release buttons, and the weapon and item selectors,
	// each the other's partner.
	public static ButtonSelectionManager Hud(GameObject player, GameObject cam)
	{
		EquippedWeaponAndItems equipped = player.AddComponent<EquippedWeaponAndItems>();
		equipped.equippedFireWeapon = 1;
		// Fire weapon 1 is the 9 mm gun. Every other slot is -1, meaning nothing is equipped
		// there.
		equipped.equippedMeleeWeapon = equipped.equippedDistractionWeapon = equipped.equippedItem1 = equipped.equippedItem2 = equipped.equippedChip = -1;
		CrosshairGUI crosshair = Obj("Crosshair").AddComponent<CrosshairGUI>();
		// Both guns aim through the same crosshair object, which the shoot-mode button also holds.
		GameObject.Find("GO_GunM9").GetComponent<GunM9>().crosshairGUI = GameObject.Find("GO_Shotgun").GetComponent<Shotgun>().crosshairGUI = crosshair;
		ShootModeButton shootMode = Button<ShootModeButton>("ButtonShootModeEnable", new Rect(100, 100, 64, 64));
		shootMode.textureVector = Textures("ShootMode", 3);
		shootMode.crosshairGUI = crosshair;
		shootMode.fireButton = Button<FireButton>("ButtonFire", new Rect(100, 180, 64, 64));
		// The reload button gets the same FireButton instance the shoot-mode button created.
		Button<ReloadButton>("ButtonReload", new Rect(200, 180, 64, 64)).fireButton = shootMode.fireButton;
		LocomotionModeButton locomotion = Button<LocomotionModeButton>("ButtonLocomotionMode", new Rect(100, 20, 64, 64));
		locomotion.textureVector = Textures("Locomotion", 2);
		locomotion.strengthController = player.GetComponent<StrengthController>();
		locomotion.zoomCamera = cam.AddComponent<ZoomCamera>();
		Button<ReleaseActionsManager>("ButtonReleaseAction", new Rect(200, 20, 64, 64)).buttonTextureList = Textures("Release", 3);

		// The weapon and item selectors point at each other through otherManager. The weapon
		// selector also holds the shoot, reload, crosshair, throw and shoot-mode objects.
		ButtonSelectionManager weapons = Selector("SelectWeaponButtonManager", ButtonSelectionManager.SelectionButtonKind.Weapon);
		weapons.otherManager = Selector("SelectItemButtonManager", ButtonSelectionManager.SelectionButtonKind.Item);
		weapons.otherManager.otherManager = weapons;
		weapons.buttonWeaponShoot = shootMode.fireButton.gameObject;
		weapons.buttonWeaponReload = GameObject.Find("ButtonReload");
		weapons.buttonWeaponCrossHair = crosshair.gameObject;
		weapons.buttonWeaponDistractionThrow = Obj("ButtonThrow");
		weapons.shootModeButton = shootMode.gameObject;
		locomotion.weaponButtonManager = shootMode.weaponButtonManager = weapons.gameObject;
		return weapons;
	}

	/// <summary>
	/// Creates a HUD button with TitleScene.HudButton at the given inset and adds the component of
	/// type T.
	/// </summary>
	static T Button<T>(string name, Rect inset) where T : Component { return TitleScene.HudButton(name, null, inset).AddComponent<T>(); }

	/// <summary>
	/// count 1x1 textures named with an index: Textures("ShootMode", 3) gives ShootMode0,
	/// ShootMode1 and ShootMode2.
	/// </summary>
	static Texture2D[] Textures(string name, int count) { return Enumerable.Range(0, count).Select(i => new Texture2D(1, 1) { name = name + i }).ToArray(); }

	static ButtonSelectionManager Selector(string name, ButtonSelectionManager.SelectionButtonKind kind)
	{
		GameObject go = Obj(name);
		go.AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		ButtonSelectionManager manager = go.AddComponent<ButtonSelectionManager>();
		manager.buttonManagerKind = kind;
		manager.textCounter = Obj(name + "Counter", null, go).AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		// Twelve icons named after the kind's enum name, such as WeaponIcon0 to WeaponIcon11 for
		// the weapon selector.
		manager.textureList = Textures(kind + "Icon", 12);
		// Three slot end positions, stepping down by 0.15 from 0.6 to 0.3, one for each of the
		// three slots built below.
		manager.buttonSelectionEndPositions = new[] { new Vector2(0.1f, 0.6f), new Vector2(0.1f, 0.45f), new Vector2(0.1f, 0.3f) };
		manager.buttonSelection = Enumerable.Range(0, 3).Select(i =>
		{
			GameObject slot = Obj(name + "Slot" + i, null, go);
			slot.AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
			return slot.AddComponent<ButtonSelection>();
		}).ToArray();
		return manager;
	}

	// A guard patrolling the given waypoints, with the ragdoll body the player's gun hits.
	public static DoneEnemyAI Guard(Vector3 position, params Vector3[] waypoints)
	{
		GameObject guard = Obj("Enemy_Guard", "Enemy");
		guard.transform.position = position;
		guard.AddComponent<CapsuleCollider>().center = Vector3.up;
		guard.AddComponent<Animator>();
		guard.AddComponent<NavMeshAgent>();
		guard.AddComponent<DoneEnemySight>();
		guard.AddComponent<DoneEnemyHealth>();
		guard.AddComponent<DoneEnemyAnimation>();
		DoneEnemyShooting shooting = guard.AddComponent<DoneEnemyShooting>();
		shooting.effectManager = guard.AddComponent<GTA_WeaponManager>();
		shooting.effectManager.trailStart = Obj("TrailStart", null, guard).transform;
		shooting.effectManager.trailStart.localPosition = new Vector3(0, 1.5f, 0.3f);
		shooting.effectManager.shootClip = new AudioClip();
		// -1 has every bit set, so the guard's shots test against every layer.
		shooting.shootingLayerMask = -1;
		shooting.fireSparks = Obj("FireSparks");
		// The gun-hit body is a tagged child at 1.2 m. The fall and health components both use it
		// as the ragdoll body.
		GameObject body = Obj("Spine", "Enemy_Gun_Collider", guard);
		body.transform.localPosition = new Vector3(0, 1.2f, 0);
		body.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.6f, 0.3f);
		body.AddComponent<Rigidbody>();
		guard.AddComponent<FallController>().bodyTransform = body.transform;
		guard.GetComponent<DoneEnemyHealth>().ragdollBody = body.transform;
		DoneEnemyAI ai = guard.AddComponent<DoneEnemyAI>();
		// Waypoints are named from 1, so the first is "Waypoint_01", and they keep the order they
		// were passed in.
		ai.patrolWayPoints = waypoints.Select((p, i) => { GameObject w = Obj("Waypoint_0" + (i + 1)); w.transform.position = p; return w.transform; }).ToArray();
		// The same minimum and maximum, so every patrol stop waits the same time.
		ai.patrolWaitTimeRanges = new Vector2(1, 1);
		return ai;
	}
}
