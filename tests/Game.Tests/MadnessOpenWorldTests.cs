/*
 * Builds a level scene in code and advances it with PlayerLoop to check the madness house and the
 * open-world touch controls. BuildLevel creates every object the player, game controller and HUD
 * look up by name or tag, and returns the handles the tests assert on. House, Room and
 * EffectManager add the generated house, its room resources, and the effect manager with the
 * patient on top of that level. Each test builds its scene, moves the player or taps through
 * HostInput, runs frames or seconds, then asserts on component state. Active reads which generated
 * rooms are enabled, in generation order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MadnessOpenWorldTests : EngineTest
{
	// The level objects the player, GameController and HUD scripts look up (names, tags, inspector fields).
	sealed class Level
	{
		/// <summary>
		/// player is the object tagged "Player" that carries movement, touch, health and mission
		/// data; gameController carries the level logic, and objective is the first level
		/// objective.
		/// </summary>
		public GameObject player, gameController, endLevelPoint, objective;
		public LevelLogicManager logic;
		public DonePlayerHealth health;
		public SwipeRotation swipe;
		public Camera camera;
	}

	/// <summary>
	/// openWorld goes to LevelLogicManager.openWorldLevel: the madness tests pass false and the
	/// open-world touch tests pass true. Only the objects in Level are returned; every other object
	/// here is reached by its name or tag.
	/// </summary>
	static Level BuildLevel(bool openWorld)
	{
		Level l = new Level();
		// This one object gets both the PlayerInformation profile and, further down, the
		// BoosterSaveState that DonePlayerHealth is given.
		GameObject info = Make("PlayerInformation", "PlayerInformation");
		info.AddComponent<PlayerInformation>();
		Make("UsefullScripts", "UsefullScripts");
		// The component is added disabled, so the object can be found but its component doesn't
		// run its per-frame updates.
		Make("LevelEndedScene").AddComponent<EndLevelScreenManager>().enabled = false;
		Make("LevelEndedCamera").AddComponent<Camera>();
		Make("CinematicCamera").AddComponent<Camera>();
		Make("BackGround").AddComponent<MeshRenderer>();
		Make("PlayerSphereCollider");
		Make("LevelEndedButton").AddComponent<Animation>();
		Make("CoverFinder", "HELPER_CoverFinder");
		Make("Player_Controller");
		l.camera = Make("PlayerCamera", "MainCamera").AddComponent<Camera>();
		Make("PlayerCameraOffset").AddComponent<HealthBloodOnSceen>();
		foreach (string bar in new[] { "BarEnergy", "BarMentalHealth", "BarStrength" })
			Make(bar).AddComponent<EnergyBar>();
		Make("Cappello").AddComponent<MeshRenderer>();
		SkinnedMeshRenderer mesh = Make("PlayerMesh", "PlayerMesh_Hidden").AddComponent<SkinnedMeshRenderer>();
		// Twelve slots, each holding its own Material on the Mobile/Diffuse shader, so every index
		// from 0 to 11 of the mesh's material array holds a distinct material.
		Material[] slots = new Material[12];
		for (int i = 0; i < slots.Length; i++)
			slots[i] = new Material(Shader.Find("Mobile/Diffuse"));
		mesh.sharedMaterials = slots;
		LevelScene.Equipment(info);
		Make("Radar").AddComponent<dfRadarMain>();
		l.endLevelPoint = Make("EndLevelPoint");

		l.player = Make("Player", "Player");
		// The capsule is centred 1 unit up. The body is kinematic, so physics never pushes the
		// player, and he moves only when a test sets his position.
		l.player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
		l.player.AddComponent<Rigidbody>().isKinematic = true;
		l.player.AddComponent<Animator>();
		// What the main screen left in the mission data for the open-world reward roll.
		ActualMissionData mission = l.player.AddComponent<ActualMissionData>();
		// One possible reward, given in three lists of one entry each: item id 3, its texture and
		// its name "Medkit".
		mission.openWorldPossibleItemsList = new List<int> { 3 };
		mission.openWorldPossibleItemsTextureList = new List<Texture> { new Texture2D(1, 1) };
		mission.openWorldPossibleItemsNameList = new List<string> { "Medkit" };
		l.player.AddComponent<TakeControlOfGuardManager>();
		l.player.AddComponent<PlayerDressChangementManager>();
		// The camera offset is a child of the player, so it follows him. SwipeRotation is pointed
		// at it.
		GameObject cameraOffset = Make("CameraOffset");
		cameraOffset.transform.parent = l.player.transform;
		l.swipe = l.player.AddComponent<SwipeRotation>();
		l.swipe.cameraOffsetTransform = cameraOffset.transform;
		// Movement and the HUD-driven animation controller are other jobs: present, not running.
		l.swipe.enabled = false;
		l.player.AddComponent<AnimationControllerAndSync>().enabled = false;
		TouchLogic touch = l.player.AddComponent<TouchLogic>();
		touch.playerCamera = l.camera;
		// -1 sets every bit of a layer mask, so touch raycasts for control and for action hit
		// every layer.
		touch.TouchControlLayerMask = -1;
		touch.TouchActionLayerMask = -1;
		l.swipe.touchLogic = touch;
		l.health = l.player.AddComponent<DonePlayerHealth>();
		// StrengthController sits on the player next to the health component that refers to it.
		// The booster save state sits on the profile object.
		l.health.strengthController = l.player.AddComponent<StrengthController>();
		l.health.boosterSaveState = info.AddComponent<BoosterSaveState>();
		LevelScene.Hud(l.player, l.camera.gameObject);

		l.gameController = Make("GameController", "GameController");
		l.gameController.AddComponent<ClimaticManager>();
		l.gameController.AddComponent<PlayerVisibilityManager>();
		l.gameController.AddComponent<DialogueSystem>();
		l.gameController.AddComponent<SpokenAudioController>().spokeAudioSource = Make("SpokenAudio").AddComponent<AudioSource>();
		l.gameController.AddComponent<ActiveEnemyManager>();
		l.gameController.AddComponent<GuardMainManager>();
		// The end-level and revive screens are other jobs: present for the calls they receive.
		l.gameController.AddComponent<EndLevelController>().enabled = false;
		l.gameController.AddComponent<BackToLifeScreenManager>().enabled = false;
		l.logic = l.gameController.AddComponent<LevelLogicManager>();
		// This is the only place the openWorld argument takes effect.
		l.logic.openWorldLevel = openWorld;
		l.objective = Make("Objective_1");
		// The objectives are listed in order. Objective_1 comes first, and the open-world test
		// parents its pick marker under it.
		l.logic.levelObjectiveList = new LevelObjective[] {
			new LevelObjective { levelObjective = l.objective, ENG_levelObjectiveText = "Find the case" },
			new LevelObjective { levelObjective = Make("Objective_Exit"), ENG_levelObjectiveText = "Reach the exit" } };
		l.gameController.AddComponent<ApplicationStateManager>();
		return l;
	}

	// A room as its prefab is made: root, floor, connection point(s) "GeneratorCube" and "SpawnPoints".
	static GameObject Room(string path, params Vector3[] connections)
	{
		// Children are added to the loaded resource itself, so whatever is later made from this
		// path carries the floor, the connection points and the spawn points.
		GameObject room = Resources.Load(path) as GameObject;
		GameObject floor = new GameObject("Floor");
		floor.transform.parent = room.transform;
		// Rooms are placed 10 apart along z, and each floor is centred on its room. A floor 10
		// wide spans z -5 to +5 around its room, so neighbouring floors meet edge to edge. For
		// example, room 1 covers z 5 to 15.
		floor.AddComponent<BoxCollider>().size = new Vector3(10, 0.2f, 10);
		foreach (Vector3 at in connections)
		{
			GameObject point = new GameObject("GeneratorCube");
			point.transform.parent = room.transform;
			point.transform.localPosition = at;
			// The tests read hasGeneratedRoom from this component to see whether a room was
			// generated from this point.
			point.AddComponent<MadnessGeneratorProperty>();
		}
		GameObject spawns = new GameObject("SpawnPoints");
		spawns.transform.parent = room.transform;
		// Each room has exactly one enemy spawn point. enemySpawnPointList therefore holds one
		// entry per active room: 2 with rooms 0 and 1 active, and 3 with rooms 1 to 3 active.
		new GameObject("MadnessEnemySpawnPoint").transform.parent = spawns.transform;
		return room;
	}

	// Five rooms in a row from (100, 0, 0), 10 apart along z, generated on the manager object.
	static GenerateMadnessHouse House(GameObject manager)
	{
		// Every room has one connection at local (0, 0, 10), so each new room sits 10 further
		// along z than the one before. Room i is placed at (100, 0, 10 * i), as the first test
		// asserts.
		const string rooms = "MadnessHouseResources/MadnessRooms/";
		Room(rooms + "MadnessStartingPoint", new Vector3(0, 0, 10));
		Room(rooms + "MiddleRoom_0", new Vector3(0, 0, 10));
		Room(rooms + "MiddleRoom_1", new Vector3(0, 0, 10));
		Room(rooms + "MiddleRoom_2", new Vector3(0, 0, 10));
		Room(rooms + "EndingRoom_0", new Vector3(0, 0, 10));
		GenerateMadnessHouse house = manager.AddComponent<GenerateMadnessHouse>();
		house.generateMadnessHouse = true;
		house.spaceStartingPoint = new Vector3(100, 0, 0);
		// The test expects exactly five rooms from these settings: the starting point, three
		// middle rooms (matching MiddleRoom_0 to _2) and one ending room.
		house.minRoomCount = 5;
		house.maxRoomCount = 6;
		house.middleRoomsNumber = 3;
		house.endingRoomsNumber = 1;
		house.hidePlaceNumber = 1;
		return house;
	}

	// The "MadnessEffectManager" object with its effects and the patient prefab.
	static GameObject EffectManager()
	{
		// The back-to-reality plane is a separate top-level object that is found by its name.
		Make("CameBackToRealityPlane").AddComponent<MeshRenderer>();
		GameObject manager = Make("MadnessEffectManager");
		manager.AddComponent<PlayerVisibilityManager>();
		BackToRealityEffect reality = manager.AddComponent<BackToRealityEffect>();
		// Short durations keep the tests within a few seconds of simulated time. The exit test
		// expects the back-to-reality effect to be over within 3 seconds.
		reality.durationWaitTime = 0.5f;
		reality.lineThicknessReduction = 0.5f;
		manager.AddComponent<MadnessEffect_HeadGone>();
		manager.AddComponent<FogController>();
		HandsFromGroundEffect hands = manager.AddComponent<HandsFromGroundEffect>();
		hands.handsFromGroundEffect = Resources.Load("MadnessHouseResources/HandsFromGround") as GameObject;
		// With a one-second hands effect, everything it changes is expected to be restored within
		// the 6 seconds the patient test runs.
		hands.effectDuration = 1f;
		manager.AddComponent<BloodRainEffect>();
		manager.AddComponent<DistortedImageEffectManager>();
		manager.AddComponent<MadnessEffectManager>();
		GameObject patient = Resources.Load("MadnessHouseResources/MadnessPatient") as GameObject;
		// The patient resource is also changed in place. Its box is a trigger, so it overlaps the
		// player instead of blocking him.
		patient.AddComponent<BoxCollider>().isTrigger = true;
		patient.AddComponent<AudioSource>();
		patient.AddComponent<MadnessHouseEnemyManager>().audioClip = new AudioClip();
		// The tests take the patient from this reference, either to place one directly or through
		// the trip controller.
		manager.AddComponent<MadnessHouseTripController>().madnessPatient = patient;
		return manager;
	}

	/// <summary>
	/// Generates the house on an object that has only the house and a trip controller, then follows
	/// the player through it with the room tracker.
	/// </summary>
	[Fact]
	public void MadnessHouseChainsRoomsOnTheirConnectionPointsAndShowsOnlyThePlayersNeighbours()
	{
		BuildLevel(false);
		GenerateMadnessHouse house = House(Make("MadnessEffectManager"));
		house.gameObject.AddComponent<MadnessHouseTripController>().madnessPatient = Resources.Load("MadnessHouseResources/MadnessPatient") as GameObject;
		// One frame is enough for the house to be generated before anything is checked.
		PlayerLoop.RunFrame();

		Assert.Equal(5, house.generatedRoomList.Count);
		for (int i = 0; i < 5; i++)
		{
			// Each generated root is named by its index string, and they sit 10 apart along z from
			// the starting point.
			Assert.Equal(i.ToString(), house.generatedRoomList[i].thisRoomFather.name);
			Assert.Equal(new Vector3(100, 0, 10 * i), house.generatedRoomList[i].thisRoomFather.transform.position);
		}
		Assert.Equal(3, house.middleRoomIdList.Count);
		// Only consecutive middle rooms are compared, so the test requires that no middle room
		// follows one with the same id. A repeat two steps apart would still pass.
		for (int i = 1; i < 3; i++)
			Assert.NotEqual(house.middleRoomIdList[i - 1], house.middleRoomIdList[i]);
		// Every room except the last has used its single connection point to generate the next
		// room. The ending room's connection point stays unused.
		for (int i = 0; i < 4; i++)
			Assert.True(house.generatedRoomList[i].thisRoomGenerators[0].GetComponent<MadnessGeneratorProperty>().hasGeneratedRoom);
		Assert.False(house.generatedRoomList[4].thisRoomGenerators[0].GetComponent<MadnessGeneratorProperty>().hasGeneratedRoom);
		// Before the tracker runs, only the starting room and its neighbour are active.
		Assert.Equal(new[] { true, true, false, false, false }, Active(house));
		Assert.Equal(2, house.enemySpawnPointList.Count);

		// The player's room tracker (on the player) follows him from room to room.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		CheckRoomsCollision tracker = player.AddComponent<CheckRoomsCollision>();
		player.transform.position = new Vector3(100, 0, 10);
		PlayerLoop.RunFrame();
		// The player is first placed in room 1 (z 10) and one frame runs. Only then is room
		// checking enabled, and 0.3 seconds are allowed for it to react.
		tracker.EnableCheckOfRooms();
		PlayerLoop.RunSeconds(0.3f);
		// Rooms 0 to 2 are now active: the player's room and the room on each side of it.
		Assert.Equal(new[] { true, true, true, false, false }, Active(house));
		player.transform.position = new Vector3(100, 0, 20);
		// At z 20 the player is in room 2. Room 0 is hidden and rooms 1 to 3 show, which brings
		// the spawn-point count from 2 to 3.
		PlayerLoop.RunSeconds(0.3f);
		Assert.Equal(2, tracker.actualRoom);
		Assert.Equal(new[] { false, true, true, true, false }, Active(house));
		Assert.Equal(3, house.enemySpawnPointList.Count);
		NoExceptions();
	}

	/// <summary>
	/// Places a patient 10 units from the player, then moves the player onto it and checks the
	/// scare and the recovery from it.
	/// </summary>
	[Fact]
	public void MadnessPatientScaresThePlayerLowersMentalHealthAndTheEffectEndsBackInReality()
	{
		Level level = BuildLevel(false);
		GameObject manager = EffectManager();
		HandsFromGroundEffect hands = manager.GetComponent<HandsFromGroundEffect>();
		MadnessEffectManager effects = manager.GetComponent<MadnessEffectManager>();
		GameObject patient = Object.Instantiate(manager.GetComponent<MadnessHouseTripController>().madnessPatient, new Vector3(10, 0, 0), Quaternion.identity) as GameObject;
		// The player starts at the origin, so two frames with the patient 10 units away leave
		// mental health at 100.
		PlayerLoop.RunFrames(2);
		Assert.Equal(100f, level.health.mentalHealth);

		// The seed is set right before contact, so the effect draw happens from a known state.
		Random.InitState(SeedForHands);
		level.player.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(2);
		// Contact costs 5 mental health (100 to 95) and destroys the patient. Assert.False on a
		// destroyed object relies on its null comparison.
		Assert.Equal(95f, level.health.mentalHealth);
		Assert.False(patient);
		PlayerVisibilityManager visibility = manager.GetComponent<PlayerVisibilityManager>();
		// While the effect runs, the hands effect is on, the player is invisible, the ragdoll flag
		// is set and joystick movement is blocked.
		Assert.True(hands.enableEffect);
		Assert.False(visibility.playerIsVisible);
		Assert.True(effects.danielRagdoll);
		Assert.True(level.swipe.disableJoystickMovement);

		// Six seconds later every flag is back. Mental health stays at 95, so the scare was
		// charged only once.
		PlayerLoop.RunSeconds(6);
		Assert.False(hands.enableEffect);
		Assert.True(visibility.playerIsVisible);
		Assert.False(effects.danielRagdoll);
		Assert.False(level.swipe.disableJoystickMovement);
		Assert.Equal(95f, level.health.mentalHealth);
		NoExceptions();
	}

	// The player walks into the enter portal at (0, 0, 5); the house's starting point is in room 0,
	// clear of the patient that comes to the room's spawn point (100, 0, 0).
	static MadnessEffectManager EnterMadnessHouse(Level level)
	{
		GameObject manager = EffectManager();
		House(manager);
		// The room tracker is added before entry. The entry test expects the house to switch on
		// its checkInWichRoom.
		level.player.AddComponent<CheckRoomsCollision>();
		Make("MadnessHouseStartingPoint").transform.position = new Vector3(100, 0, -3);
		GameObject portal = Make("MadnessHouseEnterPortal");
		portal.transform.position = new Vector3(0, 0, 5);
		portal.AddComponent<BoxCollider>().isTrigger = true;
		portal.AddComponent<MadnessHouseEnteringManager>().enterPortal = true;
		// One frame first generates the house. Only then is the player moved into the portal's
		// trigger, and two frames let the entry happen.
		PlayerLoop.RunFrame();
		level.player.transform.position = portal.transform.position;
		PlayerLoop.RunFrames(2);
		return manager.GetComponent<MadnessEffectManager>();
	}

	/// <summary>
	/// Enters through the portal, checks the player is in the house with its patients, then leaves
	/// through the exit portal and checks the return.
	/// </summary>
	[Fact]
	public void EnterPortalTakesThePlayerIntoTheMadnessHouseWithItsPatientsAndTheExitPortalBringsHimBack()
	{
		Level level = BuildLevel(false);
		GameObject exit = Make("MadnessHouseExitPortal");
		// The exit sits 3 units along x from the starting point (100, 0, -3), so the player isn't
		// inside it when he arrives.
		exit.transform.position = new Vector3(103, 0, -3);
		exit.AddComponent<BoxCollider>().isTrigger = true;
		exit.AddComponent<MadnessHouseEnteringManager>().exitPortal = true;
		MadnessEffectManager effects = EnterMadnessHouse(level);
		CheckRoomsCollision rooms = level.player.GetComponent<CheckRoomsCollision>();
		Assert.Equal(new Vector3(100, 0, -3), level.player.transform.position);
		Assert.True(effects.playerIsInMadnessHouse);
		Assert.True(rooms.checkInWichRoom);
		// Entering is expected to leave exactly two patients in the scene.
		Assert.Equal(2, Object.FindObjectsOfType<MadnessHouseEnemyManager>().Length);

		level.player.transform.position = exit.transform.position;
		PlayerLoop.RunFrames(2);
		Assert.False(effects.playerIsInMadnessHouse);
		Assert.False(rooms.checkInWichRoom);
		// After leaving, only room 0 stays active and the back-to-reality effect has started.
		Assert.Equal(new[] { true, false, false, false, false }, Active(effects.GetComponent<GenerateMadnessHouse>()));
		BackToRealityEffect reality = effects.GetComponent<BackToRealityEffect>();
		Assert.True(reality.enableMadnessHouseEffect);
		// Back inside the enter portal, he is not taken in again.
		PlayerLoop.RunSeconds(3);
		// The player is set back at the enter portal's position, and after 3 seconds the effect is
		// over.
		Assert.Equal(new Vector3(0, 0, 5), level.player.transform.position);
		Assert.False(reality.enableMadnessHouseEffect);
		NoExceptions();
	}

	/// <summary>
	/// Moves the player onto room 0's spawn point, where a patient comes, and expects the patient's
	/// attack to put him back outside the house.
	/// </summary>
	[Fact]
	public void APatientsFakeKillInTheMadnessHouseTakesThePlayerBack()
	{
		Level level = BuildLevel(false);
		MadnessEffectManager effects = EnterMadnessHouse(level);
		// This is the same seed as the patient test, so the effect drawn on contact is known.
		Random.InitState(SeedForHands);
		level.player.transform.position = new Vector3(100, 0, 0);
		PlayerLoop.RunSeconds(2);
		Assert.False(effects.playerIsInMadnessHouse);
		Assert.Equal(new Vector3(0, 0, 5), level.player.transform.position);
		NoExceptions();
	}

	[Fact]
	public void WalkingIntoTheNextRoomOfTheMadnessHouseBringsPatientsToItAndTheRoomsBesideIt()
	{
		Level level = BuildLevel(false);
		EnterMadnessHouse(level);
		// The patients met on entering fade away after their wait.
		PlayerLoop.RunSeconds(12);
		Assert.Empty(Object.FindObjectsOfType<MadnessHouseEnemyManager>());

		// z 13 lies in room 1, whose floor spans z 5 to 15. Patients are therefore expected in
		// rooms 0, 1 and 2, at z 0, 10 and 20.
		level.player.transform.position = new Vector3(103, 0, 13);
		PlayerLoop.RunSeconds(0.3f);
		Assert.Equal(new[] { 0f, 10f, 20f }, Object.FindObjectsOfType<MadnessHouseEnemyManager>().Select(p => p.transform.position.z).OrderBy(z => z));
		NoExceptions();
	}

	// ShowScaryFace draws its effect with Random.Range(0, 5); this seed draws 1, the hands from the ground.
	const int SeedForHands = 2;

	/// <summary>
	/// Taps the objective marker from too far away, walks to a touched destination, then taps the
	/// marker again within reach.
	/// </summary>
	[Fact]
	public void OpenWorldObjectiveIsPickedAfterThePlayerWalksToATouchedDestinationAndTurnsRedWhenTooFar()
	{
		Level level = BuildLevel(true);
		TouchPlayer();
		GameObject marker = Make("OpenWolrdObjectToPick_TouchControl");
		// The marker is parented under Objective_1, the first objective of the level logic.
		marker.transform.parent = level.objective.transform;
		marker.transform.position = new Vector3(0, 1, 8);
		marker.AddComponent<MeshRenderer>();
		marker.AddComponent<BoxCollider>();
		marker.AddComponent<PlaceObjectiveTouchControl>();
		GameObject destination = Make("OW_TouchDestination");
		destination.transform.position = new Vector3(2, 1, 4);
		destination.AddComponent<BoxCollider>();
		destination.AddComponent<OW_TouchDestination>();
		// Half a second of frames runs before the TouchCamera is looked up by name.
		PlayerLoop.RunSeconds(0.5f);
		Camera touchCamera = GameObject.Find("TouchCamera").GetComponent<Camera>();
		Vector3 onScreen = touchCamera.WorldToScreenPoint(marker.transform.position);

		// HostInput.Tap takes y measured from the top of the screen, so Screen.height minus the
		// camera's bottom-up y is passed.
		HostInput.Tap(onScreen.x, Screen.height - onScreen.y);
		PlayerLoop.RunFrames(3);
		// A tap from the start, 8 units away, turns the marker red (0.57, 0, 0) and picks nothing.
		Assert.Equal(new Color(0.57f, 0f, 0f, 1f), marker.GetComponent<MeshRenderer>().material.color);
		Assert.False(level.logic.openWorldObjectIsPicked);

		onScreen = touchCamera.WorldToScreenPoint(destination.transform.position);
		HostInput.Tap(onScreen.x, Screen.height - onScreen.y);
		PlayerLoop.RunSeconds(2);
		// After 2 seconds the player stands at the destination's x and z, at ground height 0.
		Assert.Equal(new Vector3(2, 0, 4), level.player.transform.position);
		onScreen = touchCamera.WorldToScreenPoint(marker.transform.position);
		HostInput.Tap(onScreen.x, Screen.height - onScreen.y);
		PlayerLoop.RunFrames(3);
		// A tap from the destination picks the objective: the flag is set, the marker is destroyed
		// and the end-level point is active.
		Assert.True(level.logic.openWorldObjectIsPicked);
		Assert.False(marker);
		Assert.True(level.endLevelPoint.activeSelf);
		NoExceptions();
	}

	// The touch player prefab: its camera, the touch-controlled body with the open-world inventory and
	// the action button in the upper right corner.
	static OW_InventorySystem TouchPlayer()
	{
		// Like Room, this adds children to the loaded resource itself.
		GameObject touchPlayer = Resources.Load("OW_TouchLevel/OW_TouchPlayer") as GameObject;
		GameObject body = new GameObject("Daniel_Rigged_TouchControlled");
		body.transform.parent = touchPlayer.transform;
		body.AddComponent<NavMeshAgent>();
		GameObject eye = new GameObject("TouchCamera");
		eye.transform.parent = touchPlayer.transform;
		// The touch camera sits 1 unit above the resource's origin.
		eye.transform.localPosition = new Vector3(0, 1, 0);
		eye.AddComponent<Camera>();
		GameObject button = new GameObject("OW_ActionButton");
		button.transform.parent = touchPlayer.transform;
		EnergyBarToolkit.EnergyBarRenderer renderer = button.AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		// The brick test taps at 0.85 of the screen width and 0.05 of the height, plus 32 pixels
		// on each axis. With 64 by 64 button textures, that is the centre of the button.
		renderer.screenPosition = new Vector2(0.85f, 0.05f);
		OW_ActionButton action = button.AddComponent<OW_ActionButton>();
		// Two button textures, with the first one shown. The brick test expects the second once
		// the button is pressed.
		action.buttonTextureList = new[] { new Texture2D(64, 64), new Texture2D(64, 64) };
		renderer.textureBar = action.buttonTextureList[0];
		return body.AddComponent<OW_InventorySystem>();
	}

	/// <summary>
	/// Picks up a brick with a touch, arms it with the action button, and throws it near a guard
	/// that looks away, checking the throw and the guard's search.
	/// </summary>
	[Fact]
	public void OpenWorldBrickPickedAndThrownWithTheActionButtonDistractsTheGuardNearWhereItLands()
	{
		Level level = BuildLevel(true);
		OW_InventorySystem inventory = TouchPlayer();
		inventory.brickObject = ThrowableTests.ThrowablePrefab("ThrowedBrick", "throwBrickHitGround");
		// The throw point is a child of the inventory's body, 1.6 up and 0.3 forward and to the
		// side.
		inventory.throwPoint = new GameObject("ThrowPoint").transform;
		inventory.throwPoint.parent = inventory.transform;
		inventory.throwPoint.localPosition = new Vector3(0.3f, 1.6f, 0.3f);
		UsefullResources sounds = GameObject.FindWithTag("UsefullScripts").AddComponent<UsefullResources>();
		// One clip serves both sounds.
		sounds.throwBrickHitGround = sounds.enemyHitted = new AudioClip();
		GameObject ground = Make("Ground");
		ground.transform.position = new Vector3(0, -0.5f, 0);
		// The box is 1 high and centred at y -0.5, so its top surface is at y 0, where the player
		// stands and the brick lands.
		ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
		// A brick lying ahead with its touch control above it.
		GameObject brick = Make("Brick");
		brick.transform.position = new Vector3(1, 0, 5);
		GameObject pick = Make("OW_ThrowToPick_1_TouchControl");
		pick.AddComponent<BoxCollider>();
		// The touch control is pointed at the brick it picks up.
		pick.AddComponent<OW_TouchControl_Positioner>().ow_DistractionManager = brick;
		// A guard on its only waypoint, looking away from the player, and what guards look up.
		DoneLastPlayerSighting sighting = level.gameController.AddComponent<DoneLastPlayerSighting>();
		sighting.panicAudio = level.gameController.AddComponent<AudioSource>();
		sighting.shootingModeAudio = level.gameController.AddComponent<AudioSource>();
		level.gameController.AddComponent<OnScreenArrowPositionHelper>();
		Make("PlayerHeadForEnemies").transform.parent = level.player.transform;
		// The guard's position and its only waypoint are the same point, so it has no patrol to
		// walk.
		DoneEnemyAI guard = LevelScene.Guard(new Vector3(2, 0, 14), new Vector3(2, 0, 14));
		PlayerLoop.RunSeconds(0.5f);
		Camera touchCamera = GameObject.Find("TouchCamera").GetComponent<Camera>();
		// The inventory is looked up again by its body's name, and the rest of the test uses this
		// instance.
		inventory = GameObject.Find("Daniel_Rigged_TouchControlled").GetComponent<OW_InventorySystem>();

		Vector3 onScreen = touchCamera.WorldToScreenPoint(pick.transform.position);
		HostInput.Tap(onScreen.x, Screen.height - onScreen.y);
		PlayerLoop.RunFrames(3);
		// Picking up the brick destroys the lying brick and makes the brick the equipped item.
		Assert.False(brick);
		Assert.Equal(inventory.brick_ID, inventory.GetEquippedID());

		EnergyBarToolkit.EnergyBarRenderer button = GameObject.Find("OW_ActionButton").GetComponent<EnergyBarToolkit.EnergyBarRenderer>();
		HostInput.Tap(0.85f * Screen.width + 32, 0.05f * Screen.height + 32);
		PlayerLoop.RunFrames(3);
		Assert.True(level.player.GetComponent<TouchLogic>().GetOwActionButtonStatus());
		// A pressed action button reports true and shows the second texture.
		Assert.Same(button.GetComponent<OW_ActionButton>().buttonTextureList[1], button.textureBar);

		// Tapping a ground point at z 12 throws the brick toward it. Its forward speed must exceed
		// 1, and the failure message prints the velocity.
		Vector3 spot = new Vector3(0, 0, 12);
		onScreen = touchCamera.WorldToScreenPoint(spot);
		HostInput.Tap(onScreen.x, Screen.height - onScreen.y);
		PlayerLoop.RunFrames(3);
		GameObject thrown = GameObject.Find("ThrowedBrick(Clone)");
		Assert.True(thrown.GetComponent<Rigidbody>().velocity.z > 1, "velocity " + thrown.GetComponent<Rigidbody>().velocity);

		ThrowableTests.LandsAndTheGuardSearchesThere(thrown, spot, guard);
		NoExceptions();
	}

	/// <summary>
	/// Gives one flag per generated room from activeSelf, in generatedRoomList order, so the
	/// expected arrays read from room 0 first.
	/// </summary>
	static bool[] Active(GenerateMadnessHouse house)
	{
		List<bool> active = new List<bool>();
		foreach (GeneratedRoomClass room in house.generatedRoomList)
			active.Add(room.thisRoomFather.activeSelf);
		return active.ToArray();
	}
}
