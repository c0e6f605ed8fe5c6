using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SniperTests : EngineTest
{

	GameObject gc, checkpoint;
	EnemyOrdeChackpointScreenManager screens;
	PlayerInformation info;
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
		LevelScene.Obj("MenuEquipmentPage", "MenuEquipmentPage").AddComponent<CharacterEquipmentCheck>();
		LevelScene.Obj("EquipInventoryContentForSave", "EquipInventoryContentForSave");
		GameObject.Find("GO_Weapons").AddComponent<WeaponGameObjectReference>();
		ButtonSelectionManager weapons = GameObject.Find("SelectWeaponButtonManager").AddComponent<ButtonSelectionManager>();
		GameObject.Find("SelectWeaponButtonManager").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		// The gun the player brought from the equipment screen.
		weapons.textureList = new[] { new Texture2D(1, 1) };
		weapons.buttonWeaponShoot = LevelScene.Obj("ButtonFire");
		weapons.buttonWeaponReload = LevelScene.Obj("ButtonReload");
		weapons.buttonWeaponCrossHair = LevelScene.Obj("CrossHair");
		weapons.textCounter = LevelScene.Obj("AmmoText").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		Set(weapons, "storedFireWeaponId", 0);
		GameObject.Find("BarEnergy").AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		foreach (string bar in new[] { "SniperButtonFire", "SniperButtonAim", "PauseButton", "SniperAmmoCounter" })
			LevelScene.Obj(bar).AddComponent<EnergyBarToolkit.EnergyBarRenderer>();
		GameObject zoom = LevelScene.Obj("ZoomCamera");
		zoom.AddComponent<Camera>();
		zoom.AddComponent<Sniper_SliderZoomController>().cursorPointer = LevelScene.Obj("ZoomCursor").transform;
		foreach (string button in new[] { "Sniper_Button_PerforantEquip", "Sniper_Button_ExplosiveEquip", "Sniper_Button_PoisonedEquip" })
			LevelScene.Obj(button);

		for (int h = 0; h < hordes.Length; h++)
		{
			hordes[h] = LevelScene.Obj("Horde_" + h);
			hordes[h].AddComponent<AmbientInteractionsSequencesInfo>().sequencesInfo = new[] { 3 };
			GameObject container = LevelScene.Obj("EnemiesContainer");
			container.transform.parent = hordes[h].transform;
			for (int i = 0; i < 2; i++)
			{
				GameObject enemy = LevelScene.Obj("SniperEnemy_" + h + "_" + i, "Enemy");
				enemy.transform.parent = container.transform;
				enemy.transform.position = new Vector3(i * 20, 0, 50);
				enemy.AddComponent<Animator>();
				enemy.AddComponent<CapsuleCollider>();
				enemy.AddComponent<SniperEnemy_AI>();
			}
		}
		WorldInteractionCotroller world = gc.AddComponent<WorldInteractionCotroller>();
		world.ordeDrivenInteractiveObjects = hordes;
		EnemyOrdeSpawner spawner = LevelScene.Obj("OrdeEnemySpawner").AddComponent<EnemyOrdeSpawner>();
		spawner.ordeList = new[] { new OrdeClass { earning = 500 }, new OrdeClass { earning = 800 } };
		LevelScene.Obj("M24_Gun").AddComponent<SniperBulletManager>();

		// The checkpoint screens: their buttons lie in front of their own camera, on the right half of the screen.
		checkpoint = LevelScene.Obj("SniperCheckpoint");
		checkpoint.AddComponent<Camera>();
		screens = checkpoint.AddComponent<EnemyOrdeChackpointScreenManager>();
		screens.sniperCheckPointCamera = checkpoint.GetComponent<Camera>();
		screens.CheckpointObject = LevelScene.Obj("CheckpointScreen");
		screens.StartingObject = LevelScene.Obj("StartingScreen");
		foreach (FieldInfo field in typeof(EnemyOrdeChackpointScreenManager).GetFields())
			if (field.FieldType == typeof(TextMesh))
				field.SetValue(screens, LevelScene.Obj(field.Name).AddComponent<TextMesh>());
		string[] buttons = { "Sniper_Button_StartSniper", "Sniper_Button_Continue", "Sniper_Buy_Perforant" };
		for (int i = 0; i < buttons.Length; i++)
		{
			GameObject button = LevelScene.Obj(buttons[i]);
			button.transform.position = ButtonPosition(i);
			button.AddComponent<BoxCollider>();
		}
		PlayerLoop.RunFrames(2);
	}

	static Vector3 ButtonPosition(int i) => new Vector3(2 + i * 1.5f, 0, 10);

	void TapButton(int i)
	{
		Vector3 screen = screens.sniperCheckPointCamera.WorldToScreenPoint(ButtonPosition(i));
		HostInput.Tap(screen.x, Screen.height - screen.y);
		PlayerLoop.RunFrames(2);
	}

	static void Kill(GameObject enemy) => enemy.SendMessage("ApplyAllDamegeWithRandomForce");

	[Fact]
	public void FirstWaveSpawnsItsEnemiesAndKillingThemOpensTheCheckpointScreen()
	{
		BuildSniperLevel();
		TouchLogic touch = GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>();
		Assert.True(touch.sniperCheckPointControlEnabled);

		LevelLogicManager logic = gc.GetComponent<LevelLogicManager>();
		int enemiesBefore = logic.totalNumberOfEnemiesInLevel;
		TapButton(0);
		Assert.False(touch.sniperCheckPointControlEnabled);
		Assert.False(screens.sniperCheckPointCamera.enabled);
		Assert.True(hordes[0].activeSelf);
		Assert.False(hordes[1].activeSelf);
		Assert.Equal(enemiesBefore + 2, logic.totalNumberOfEnemiesInLevel);

		Kill(GameObject.Find("SniperEnemy_0_0"));
		PlayerLoop.RunFrames(2);
		Assert.False(touch.sniperCheckPointControlEnabled);
		Kill(GameObject.Find("SniperEnemy_0_1"));
		PlayerLoop.RunFrames(2);
		Assert.Equal(2, logic.totalKilledEnemies);
		Assert.True(touch.sniperCheckPointControlEnabled);
		Assert.True(screens.sniperCheckPointCamera.enabled);
		Assert.Equal("1", screens.ordeNumberTextMesh.text);
		Assert.Equal("2", screens.killedCounterTextMesh.text);
		Assert.True(gc.GetComponent<EndLevelController>().sniperHordeCompleted[0]);
		Assert.Equal(500, GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>().missionMoney);

		TapButton(1);
		Assert.True(hordes[1].activeSelf);
		Assert.False(touch.sniperCheckPointControlEnabled);
		NoExceptions();
	}

	[Fact]
	public void BulletsAreBoughtWithDiamondsOnlyWhileThereAreEnough()
	{
		BuildSniperLevel();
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
		cloud.AddComponent<SphereCollider>().isTrigger = true;
		cloud.GetComponent<SphereCollider>().radius = 3;
		cloud.AddComponent<Rigidbody>().isKinematic = true;
		SniperBulletPoisonEffectManager poison = cloud.AddComponent<SniperBulletPoisonEffectManager>();
		poison.sniperEnemyCollector = cloud.AddComponent<SniperEnemyCollector>();

		PlayerLoop.RunSeconds(0.5f);
		Assert.Equal(new[] { poisoned.GetComponent<SniperEnemy_AI>() }, poison.sniperEnemyCollector.enemiesList);
		PlayerLoop.RunSeconds(0.5f);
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
		WorldInteractionObjectManager[] valves = new WorldInteractionObjectManager[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject valve = LevelScene.Obj("GasValve_" + i, "WorldInteraction");
			valve.transform.parent = hordes[0].transform;
			valve.transform.position = new Vector3(i * 5, 0, 40);
			foreach (string child in new[] { "EffectRight", "EffectWrong", "DeadZone" })
			{
				GameObject c = LevelScene.Obj(child);
				c.transform.parent = valve.transform;
				c.transform.position = new Vector3(10, 0, 50);
			}
			valves[i] = valve.AddComponent<WorldInteractionObjectManager>();
			valves[i].interactionKind = AmbientInteractionKind.gasValve;
			valves[i].sequencePositionNumber = i;
		}
		GameObject collector = Resources.Load("SniperModeResources/EnemyCollector") as GameObject;
		collector.AddComponent<SphereCollider>().isTrigger = true;
		collector.GetComponent<SphereCollider>().radius = 15;
		collector.AddComponent<Rigidbody>().isKinematic = true;
		collector.AddComponent<SniperEnemyCollector>();
		PlayerLoop.RunFrames(2);
		return valves;
	}

	static void Shoot(WorldInteractionObjectManager target)
	{
		target.SendMessage("HittedByGun", new RaycastHit());
		PlayerLoop.RunSeconds(0.3f);
	}

	static bool Shown(WorldInteractionObjectManager target, string effect) => target.transform.Find(effect).gameObject.activeSelf;

	[Fact]
	public void AmbientObjectsShotInOrderOpenTheDeadZoneAndOutOfOrderFail()
	{
		BuildSniperLevel();
		TapButton(0);
		WorldInteractionObjectManager[] valves = BuildValves();

		Shoot(valves[1]);
		Assert.True(Shown(valves[1], "EffectWrong"));
		Assert.False(Shown(valves[1], "EffectRight"));
		Shoot(valves[0]);
		Assert.True(Shown(valves[0], "EffectRight"));
		Shoot(valves[2]);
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

		foreach (WorldInteractionObjectManager valve in valves)
		{
			Shoot(valve);
			Assert.True(Shown(valve, "EffectRight"));
			Assert.False(Shown(valve, "EffectWrong"));
		}
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_0").GetComponent<SniperEnemy_AI>().health);
		Assert.Equal(0f, GameObject.Find("SniperEnemy_0_1").GetComponent<SniperEnemy_AI>().health);
		Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<TouchLogic>().sniperCheckPointControlEnabled);
		NoExceptions();
	}
}
