/*
 * Builds a sniper level entirely in code, then plays it through its checkpoint screens and the
 * sniper listener's Shoot and Zoom calls. BuildSniperLevel fills the shared fields (game
 * controller, rifle, checkpoint screens, player information and the two hordes), and every test
 * must call it first. TapButton projects the same ButtonPosition that placed a button through the
 * checkpoint camera, so placing and tapping stay in step. The tests cover the first wave and its
 * reward, buying bullets with diamonds, the poison cloud, valves shot in or out of order, and
 * explosive and perforating bullets.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SniperTests : EngineTest
{

	/// <summary>
	/// Set by BuildSniperLevel and null until it runs; the tests and helpers read them afterwards.
	/// </summary>
	GameObject gc, checkpoint, sniper;
	SniperRifle rifle;
	EnemyOrdeChackpointScreenManager screens;
	PlayerInformation info;
	/// <summary>
	/// Horde h pairs with ordeList[h] in the spawner, so finishing horde 0 pays that entry's
	/// earning of 500.
	/// </summary>
	GameObject[] hordes = new GameObject[2];

	// A sniper level: the level's GameController and player, the wave spawner, the rifle, the
	// sniper buttons and the checkpoint screens with their own camera; two hordes of two enemies.
	void BuildSniperLevel()
	{
		gc = LevelScene.Build(true);
		info = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
		info.gameObject.AddComponent<ListOfMissionsForSave>().missionList = new[] { new MissionClass() };
		gc.AddComponent<AudioSource>();
		// The player's body is hidden in sniper levels.
		gc.AddComponent<PlayerVisibilityManager>();
		GameObject.FindGameObjectWithTag("Player").AddComponent<PlayerDressChangementManager>();
		SkinnedMeshRenderer mesh = LevelScene.Obj("PlayerMesh", "PlayerMesh_Hidden").AddComponent<SkinnedMeshRenderer>();
		mesh.materials = System.Linq.Enumerable.Range(0, 10).Select(i => new Material(Shader.Find("Diffuse"))).ToArray();
		LevelScene.Obj("Cappello").AddComponent<MeshRenderer>();
		GameObject.Find("BarEnergy").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		// Each HUD bar gets a renderer; the first-wave test reads the text that
		// SniperAmmoCounter's renderer shows.
		foreach (string bar in new[] { "SniperButtonFire", "SniperButtonAim", "PauseButton", "SniperAmmoCounter" })
			LevelScene.Obj(bar).AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		GameObject zoom = LevelScene.Obj("ZoomCamera");
		zoom.AddComponent<Camera>();
		zoom.AddComponent<Sniper_SliderZoomController>().cursorPointer = LevelScene.Obj("ZoomCursor").transform;

		// Each horde holds an EnemiesContainer with two enemies named SniperEnemy_h_i, the names
		// the tests look up. Enemy i stands at x = 20·i, z = 50, so a pair sits at (0,0,50) and
		// (20,0,50), 20 m apart. The explosion radius of 25 and the valve collector's radius of 15
		// are sized against these spots.
		for (int h = 0; h < hordes.Length; h++)
		{
			hordes[h] = LevelScene.Obj("Horde_" + h);
			// One sequence entry of 3 for the horde; BuildValves puts three valves, numbered 0 to
			// 2, in horde 0.
			hordes[h].AddComponent<AmbientInteractionsSequencesInfo>().sequencesInfo = new[] { 3 };
			GameObject container = LevelScene.Obj("EnemiesContainer");
			container.transform.parent = hordes[h].transform;
			for (int i = 0; i < 2; i++)
			{
				GameObject enemy = LevelScene.Obj("SniperEnemy_" + h + "_" + i, "Enemy");
				enemy.transform.parent = container.transform;
				enemy.transform.position = new Vector3(i * 20, 0, 50);
				enemy.AddComponent<Animator>();
				// The enemy has a capsule and no rigidbody. The trigger spheres that collect
				// enemies carry their own kinematic rigidbody so that Unity reports the overlap.
				enemy.AddComponent<CapsuleCollider>();
				enemy.AddComponent<SniperEnemy_AI>();
			}
		}
		WorldInteractionCotroller world = gc.AddComponent<WorldInteractionCotroller>();
		world.ordeDrivenInteractiveObjects = hordes;
		EnemyOrdeSpawner spawner = LevelScene.Obj("OrdeEnemySpawner").AddComponent<EnemyOrdeSpawner>();
		spawner.ordeList = new[] { new OrdeClass { earning = 500 }, new OrdeClass { earning = 800 } };
		// The sniper turns with its two cameras; the rifle fires through the middle of the active one.
		sniper = LevelScene.Obj("SniperPlayer");
		LevelScene.Obj("Daniel_Rigged_Sniper").AddComponent<Animator>();
		GameObject gun = LevelScene.Obj("M24_Gun");
		rifle = gun.AddComponent<SniperRifle>();
		rifle.crouchedCamera = LevelScene.Obj("CrouchedCamera", null, sniper).AddComponent<Camera>();
		rifle.zoomCamera = LevelScene.Obj("ZoomedCamera", null, sniper).AddComponent<Camera>();
		gun.AddComponent<SniperBulletManager>();
		// Shoot and Zoom on this listener are what ShootAt and the tests call; it is pointed at
		// the gun object that holds the rifle.
		sniper.AddComponent<SniperButtonListener>().sniperRifle = gun;

		// The checkpoint screens: their buttons lie in front of their own camera, on the right half of the screen.
		checkpoint = LevelScene.Obj("SniperCheckpoint");
		checkpoint.AddComponent<Camera>();
		// The manager uses the checkpoint object's own camera, so TapButton projects through it
		// and the tests can see it switched off during a wave.
		screens = checkpoint.AddComponent<EnemyOrdeChackpointScreenManager>();
		screens.sniperCheckPointCamera = checkpoint.GetComponent<Camera>();
		screens.CheckpointObject = LevelScene.Obj("CheckpointScreen");
		screens.StartingObject = LevelScene.Obj("StartingScreen");
		// Every public TextMesh field gets its own object named after the field. A newly added
		// TextMesh field is filled too, and the tests can read texts such as ordeNumberTextMesh
		// without wiring each one.
		foreach (FieldInfo field in typeof(EnemyOrdeChackpointScreenManager).GetFields())
			if (field.FieldType == typeof(TextMesh))
				field.SetValue(screens, LevelScene.Obj(field.Name).AddComponent<TextMesh>());
		// The array index is the index TapButton takes: 0 starts, 1 continues, 2 and 3 buy
		// perforating and explosive bullets, and 4 to 6 equip a kind.
		string[] buttons = { "Sniper_Button_StartSniper", "Sniper_Button_Continue", "Sniper_Buy_Perforant", "Sniper_Buy_Explosive",
			"Sniper_Button_PerforantEquip", "Sniper_Button_ExplosiveEquip", "Sniper_Button_PoisonedEquip" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = LevelScene.Obj(buttons[i]);
			button.transform.position = ButtonPosition(i);
			button.AddComponent<BoxCollider>();
			// Equip buttons get bulletKind i - 3: index 4 gives 1 (perforating), 5 gives 2
			// (explosive) and 6 gives 3 (poisoned). These are the values rifle.equippedBullet
			// shows after the tap.
			if (i > 3)
				button.AddComponent<SniperBulletEquipButton>().bulletKind = i - 3;
		}
		PlayerLoop.RunFrames(2);
	}

	/// <summary>
	/// Index 0 lies at (1, -3, 10) and each next button 1.2 m further along x, so index 6 lies at
	/// (8.2, -3, 10).
	/// </summary>
	static Vector3 ButtonPosition(int i) => new Vector3(1 + i * 1.2f, -3, 10);

	void TapButton(int i)
	{
		// Unity's screen y counts from the bottom while the tap takes y from the top, hence
		// Screen.height - screen.y.
		Vector3 screen = screens.sniperCheckPointCamera.WorldToScreenPoint(ButtonPosition(i));
		HostInput.Tap(screen.x, Screen.height - screen.y);
		PlayerLoop.RunFrames(2);
	}

	// The sniper turns to the target and the fire button is pressed.
	void ShootAt(GameObject target)
	{
		sniper.transform.LookAt(target.transform.position);
		sniper.GetComponent<SniperButtonListener>().Shoot();
		// Half a second lets the shot land, and lets the hit enemy's death and any wave end play
		// out before the asserts.
		PlayerLoop.RunSeconds(0.5f);
	}

	[Fact]
	public void FirstWaveSpawnsItsEnemiesAndShootingThemOpensTheCheckpointScreen()
	{
		BuildSniperLevel();
		TouchLogic touch = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>();
		// The checkpoint screen is up before the first wave, so the checkpoint controls are on.
		Assert.True(touch.sniperCheckPointControlEnabled);

		LevelLogicManager logic = gc.GetComponent<LevelLogicManager>();
		// Baseline count: starting the wave adds horde 0's two enemies to whatever the level
		// counted before.
		int enemiesBefore = logic.totalNumberOfEnemiesInLevel;
		TapButton(0);
		Assert.False(touch.sniperCheckPointControlEnabled);
		Assert.False(screens.sniperCheckPointCamera.enabled);
		Assert.True(hordes[0].activeSelf);
		Assert.False(hordes[1].activeSelf);
		Assert.Equal(enemiesBefore + 2, logic.totalNumberOfEnemiesInLevel);

		// One normal bullet kills outright, and both the normal count and the ammo text stay at
		// 9999.
		ShootAt(GameObject.Find("SniperEnemy_0_0"));
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_0").GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(9999, info.sniperNormalBulletsCount);
		Assert.Equal("9999", GameObject.Find("SniperAmmoCounter").GetComponent<EnergyBarToolkit.EnergyBarRenderer>().StringToDisplayOnTimer);
		Assert.False(touch.sniperCheckPointControlEnabled);
		// Zoom swaps the active camera: index 1 is the zoom camera, the crouched one goes off, and
		// the next shot is fired zoomed.
		sniper.GetComponent<SniperButtonListener>().Zoom();
		Assert.Equal(1, sniper.GetComponent<SniperButtonListener>().indexCamera);
		Assert.True(rifle.zoomCamera.enabled);
		Assert.False(rifle.crouchedCamera.enabled);
		ShootAt(GameObject.Find("SniperEnemy_0_1"));
		// With both horde-0 enemies dead the wave ends. The checkpoint controls and camera come
		// back, the texts show wave 1 and 2 kills, horde 0 is marked complete, and the mission
		// money equals the first ordeList earning.
		Assert.Equal(2, logic.totalKilledEnemies);
		Assert.True(touch.sniperCheckPointControlEnabled);
		Assert.True(screens.sniperCheckPointCamera.enabled);
		Assert.Equal("1", screens.ordeNumberTextMesh.text);
		Assert.Equal("2", screens.killedCounterTextMesh.text);
		Assert.True(gc.GetComponent<EndLevelController>().sniperHordeCompleted[0]);
		Assert.Equal(500, GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>().missionMoney);

		// Continue activates horde 1 and hands control back to the sniper.
		TapButton(1);
		Assert.True(hordes[1].activeSelf);
		Assert.False(touch.sniperCheckPointControlEnabled);
		NoExceptions();
	}

	[Fact]
	public void BulletsAreBoughtWithDiamondsOnlyWhileThereAreEnough()
	{
		BuildSniperLevel();
		// 5 diamonds at a cost of 3: the first purchase leaves 2, and the second is refused
		// because 2 is less than 3. Diamonds and bullets then stay as they were.
		info.totalDiamonds = 5;
		screens.costOfPerforantBullets = 3;
		int bullets = info.sniperPerforatingBulletsCount;

		TapButton(2);
		Assert.Equal(2, info.totalDiamonds);
		Assert.Equal(bullets + 1, info.sniperPerforatingBulletsCount);
		Assert.EndsWith("\n" + (bullets + 1), screens.startingScreenPerforatingBulletCountTextMesh.text);

		TapButton(2);
		Assert.Equal(2, info.totalDiamonds);
		Assert.Equal(bullets + 1, info.sniperPerforatingBulletsCount);
		NoExceptions();
	}

	[Fact]
	public void PoisonCloudDamagesTheEnemiesInsideItOnItsTimer()
	{
		BuildSniperLevel();
		TapButton(0);
		GameObject poisoned = GameObject.Find("SniperEnemy_0_0"), spared = GameObject.Find("SniperEnemy_0_1");

		// The cloud a poisoned bullet leaves where it lands.
		GameObject cloud = LevelScene.Obj("PoisonCloud");
		cloud.transform.position = poisoned.transform.position;
		// A radius of 3 around enemy 0 at (0,0,50) does not reach enemy 1, 20 m away.
		cloud.AddComponent<SphereCollider>().isTrigger = true;
		cloud.GetComponent<SphereCollider>().radius = 3;
		// The enemies have no rigidbody, so the cloud's kinematic one is what lets Unity report
		// trigger overlaps.
		cloud.AddComponent<Rigidbody>().isKinematic = true;
		SniperBulletPoisonEffectManager poison = cloud.AddComponent<SniperBulletPoisonEffectManager>();
		poison.sniperEnemyCollector = cloud.AddComponent<SniperEnemyCollector>();

		PlayerLoop.RunSeconds(0.5f);
		// After half a second the collector lists exactly the poisoned enemy.
		Assert.Equal(new[] { poisoned.GetComponent<SniperEnemy_AI>() }, poison.sniperEnemyCollector.enemiesList);
		PlayerLoop.RunSeconds(0.5f);
		// At one second the timer's damage has brought health to 50. By 1.8 s it is at or below
		// zero, the Animator is off and the enemy counts as a kill; the spared enemy keeps 100.
		Assert.Equal(50f, poisoned.GetComponent<SniperEnemy_AI>().health);
		PlayerLoop.RunSeconds(0.8f);
		Assert.True(poisoned.GetComponent<SniperEnemy_AI>().health <= 0);
		Assert.False(poisoned.GetComponent<Animator>().enabled);
		Assert.Equal(100f, spared.GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(1, gc.GetComponent<LevelLogicManager>().totalKilledEnemies);
		NoExceptions();
	}

	// Three shootable gas valves of one sequence in the first horde, the enemies next to the dead zone.
	WorldInteractionObjectManager[] BuildValves()
	{
		// Each valve is tagged WorldInteraction, made a child of horde 0, placed 5 m apart along x
		// at z = 40, and carries sequence number i.
		WorldInteractionObjectManager[] valves = new WorldInteractionObjectManager[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject valve = LevelScene.Obj("GasValve_" + i, "WorldInteraction");
			valve.transform.parent = hordes[0].transform;
			valve.transform.position = new Vector3(i * 5, 0, 40);
			// The effect children are what Shown reads. The dead zone is placed at world (10, 0,
			// 50), exactly 10 m from each enemy of horde 0.
			foreach (string child in new[] { "EffectRight", "EffectWrong", "DeadZone" })
			{
				GameObject c = LevelScene.Obj(child);
				c.transform.parent = valve.transform;
				c.transform.position = new Vector3(10, 0, 50);
			}
			valve.AddComponent<BoxCollider>();
			valves[i] = valve.AddComponent<WorldInteractionObjectManager>();
			valves[i].interactionKind = AmbientInteractionKind.gasValve;
			valves[i].sequencePositionNumber = i;
		}
		// A collector sphere of radius 15 reaches both enemies, each 10 m from the dead zone.
		CollectorPrefab("SniperModeResources/EnemyCollector", 15);
		PlayerLoop.RunFrames(2);
		return valves;
	}

	// A prefab from Resources whose trigger sphere collects the sniper enemies inside it.
	static GameObject CollectorPrefab(string path, float radius)
	{
		// Components are added to the object Resources.Load returns, so they are on it wherever
		// the game uses that prefab. The kinematic rigidbody lets overlaps with the enemies be
		// reported.
		GameObject prefab = Resources.Load(path) as GameObject;
		prefab.AddComponent<SphereCollider>().isTrigger = true;
		prefab.GetComponent<SphereCollider>().radius = radius;
		prefab.AddComponent<Rigidbody>().isKinematic = true;
		prefab.AddComponent<SniperEnemyCollector>();
		return prefab;
	}

	/// <summary>
	/// Reads whether the named effect child is active. Transform.Find returns null for a missing
	/// child, which would throw here.
	/// </summary>
	static bool Shown(WorldInteractionObjectManager target, string effect) => target.transform.Find(effect).gameObject.activeSelf;

	[Fact]
	public void AmbientObjectsShotInOrderOpenTheDeadZoneAndOutOfOrderFail()
	{
		BuildSniperLevel();
		TapButton(0);
		WorldInteractionObjectManager[] valves = BuildValves();

		// Valve 1 shot first is out of order and shows the wrong effect. Valve 0 then shows right,
		// valve 2 after it still shows wrong, and no enemy is harmed.
		ShootAt(valves[1].gameObject);
		Assert.True(Shown(valves[1], "EffectWrong"));
		Assert.False(Shown(valves[1], "EffectRight"));
		ShootAt(valves[0].gameObject);
		Assert.True(Shown(valves[0], "EffectRight"));
		ShootAt(valves[2].gameObject);
		Assert.True(Shown(valves[2], "EffectWrong"));
		Assert.Equal(100f, GameObject.Find("SniperEnemy_0_0").GetComponent<SniperEnemy_AI>().health);
		NoExceptions();
	}

	[Fact]
	public void AmbientObjectsShotInTheRightOrderKillTheEnemiesInTheDeadZone()
	{
		BuildSniperLevel();
		TapButton(0);
		WorldInteractionObjectManager[] valves = BuildValves();

		// Shot in order 0, 1, 2, every valve shows the right effect. The third opens the dead
		// zone, both enemies die, and the wave's end gives checkpoint control back.
		foreach (WorldInteractionObjectManager valve in valves)
		{
			ShootAt(valve.gameObject);
			Assert.True(Shown(valve, "EffectRight"));
			Assert.False(Shown(valve, "EffectWrong"));
		}
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_0").GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_1").GetComponent<SniperEnemy_AI>().health);
		Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>().sniperCheckPointControlEnabled);
		NoExceptions();
	}

	[Fact]
	public void AnEquippedExplosiveBulletKillsTheEnemiesNearTheHit()
	{
		BuildSniperLevel();
		// A radius of 25 reaches enemy 1, 20 m from enemy 0, where the bullet hits.
		GameObject explosion = CollectorPrefab("SniperModeResources/ExplosionSphere", 25);
		explosion.AddComponent<ExplosionSphereManager>().sniperEnemyCollector = explosion.GetComponent<SniperEnemyCollector>();
		info.totalDiamonds = 5;
		// Buy explosive (3), equip it (5) so equippedBullet becomes 2, then start (0); the one
		// bullet bought is spent on the shot.
		TapButton(3);
		TapButton(5);
		Assert.Equal(2, rifle.equippedBullet);
		TapButton(0);

		ShootAt(GameObject.Find("SniperEnemy_0_0"));
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_1").GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(0, info.sniperExplosiveBulletsCount);
		// The spent kind is taken off.
		Assert.Equal(0, rifle.equippedBullet);
		NoExceptions();
	}

	// The perforating bullet bought and equipped is spent on the first enemy; the rifle goes on with
	// normal bullets and the horde ends.
	[Fact]
	public void TheRifleGoesBackToNormalBulletsWhenTheEquippedKindRunsOut()
	{
		BuildSniperLevel();
		info.totalDiamonds = 5;
		// Buy perforating (2), equip it (4) so equippedBullet becomes 1, then start (0).
		TapButton(2);
		TapButton(4);
		Assert.Equal(1, rifle.equippedBullet);
		TapButton(0);

		ShootAt(GameObject.Find("SniperEnemy_0_0"));
		Assert.Equal(0, info.sniperPerforatingBulletsCount);
		Assert.Equal(0, rifle.equippedBullet);
		// The second shot uses a normal bullet, which leaves the normal count at 9999, kills the
		// last enemy and ends the wave.
		ShootAt(GameObject.Find("SniperEnemy_0_1"));
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_1").GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(9999, info.sniperNormalBulletsCount);
		Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>().sniperCheckPointControlEnabled);
		NoExceptions();
	}
}
