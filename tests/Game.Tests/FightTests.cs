using System.Linq;
using UnityEngine;
using Xunit;

// A stealth level as the fight and the in-level selectors find it: the persistent profile and
// equipment objects, the player, his touch HUD, the GameController and one guard standing on its
// only waypoint at the origin, looking along +z.
class InLevel
{
	public GameObject playerInfo, player, gameController, guard, weaponButtons, itemButtons;

	static GameObject Add(string name, string tag = null, GameObject parent = null) { return TitleScene.Obj(name, tag, parent); }

	public static InLevel Load(System.Action<InLevel> more = null)
	{
		InLevel level = new InLevel();
		Application.RegisterScene("Level01", () => { level.Build(); more?.Invoke(level); });
		Application.LoadLevel("Level01");
		PlayerLoop.RunFrames(2);
		return level;
	}

	void Build()
	{
		playerInfo = Add("PlayerInformation", "PlayerInformation");
		playerInfo.AddComponent<PlayerInformation>();
		playerInfo.AddComponent<ChipLevelSaveState>().chipInformation = new[] { new ChipInformation(), new ChipInformation(), new ChipInformation() };
		BoosterSaveState boosters = playerInfo.AddComponent<BoosterSaveState>();
		Add("UsefullScripts", "UsefullScripts").AddComponent<SaveGameController>();
		LevelScene.Equipment(playerInfo);
		playerInfo.GetComponent<ItemInventoryContentSaveState>().ItemNumbers = new int[9];
		GameObject.FindGameObjectWithTag("MenuInventory").AddComponent<UO_Inventory>().UO_items = Enumerable.Range(0, 9).Select(i => new UO_ItemClass()).ToArray();
		Add("CreateItemManager", "CreateItemManager").AddComponent<CreateItemManager>();

		GameObject cam = Add("PlayerCamera", "MainCamera");
		cam.AddComponent<Camera>();
		LevelScene.LevelObjects();

		player = LevelScene.StealthPlayer(boosters);
		player.GetComponent<DonePlayerHealth>().deathClip = new AudioClip();
		ActualMissionData mission = player.GetComponent<ActualMissionData>();
		mission.openWorldPossibleItemsList.Add(0);
		mission.openWorldPossibleItemsTextureList.Add(new Texture2D(1, 1));
		mission.openWorldPossibleItemsNameList.Add("Item");
		player.AddComponent<FreeMovementMotor>();
		foreach (GunM9 gun in Object.FindObjectsOfType<GunM9>())
		{
			gun.anim = player.GetComponent<Animator>();
			gun.shootEffect_GO = Add("ShootEffect", null, gun.gameObject);
		}
		LevelScene.SwipeControls(player, cam);
		player.AddComponent<AnimationControllerAndSync>();
		player.AddComponent<ActionTimerManager>();
		LevelScene.PlayerSphere(player).AddComponent<ShaderManager>();
		Add("Radar").AddComponent<dfRadarMain>();
		ButtonSelectionManager selectors = LevelScene.Hud(player, cam);
		weaponButtons = selectors.gameObject;
		itemButtons = selectors.otherManager.gameObject;

		gameController = LevelScene.GuardsGameController();
		gameController.AddComponent<InGameTutorialManager>();
		gameController.AddComponent<InGameUpperBarManager>();
		gameController.AddComponent<ClimaticManager>();
		gameController.AddComponent<CinematicCameraManager>();
		gameController.AddComponent<PlayerVisibilityManager>();

		guard = LevelScene.Guard(Vector3.zero, Vector3.zero).gameObject;
	}
}

public class FightTests : EngineTest
{
	// The fight scene prefab as FightSceneMainController pools it: the fight enemy at the root
	// (its ragdoll body a child), the fight camera following it and the two energy bars.
	static GameObject FightScenePrefab()
	{
		GameObject enemy = Make("UnifiedFightScene");
		enemy.AddComponent<Animator>();
		enemy.AddComponent<Rigidbody>();
		enemy.AddComponent<CapsuleCollider>().center = Vector3.up;
		enemy.AddComponent<RagdollHelper>();
		enemy.AddComponent<LineRenderer>();
		GameObject spine = Make("FightEnemySpine");
		spine.transform.parent = enemy.transform;
		spine.transform.localPosition = new Vector3(0, 1.2f, 0);
		spine.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.7f, 0.4f);
		spine.AddComponent<Rigidbody>();
		GameObject cameraObject = Make("FightCamera");
		cameraObject.transform.parent = enemy.transform;
		Camera camera = cameraObject.AddComponent<Camera>();
		cameraObject.AddComponent<SmoothFightCamera>().target = enemy.transform;
		cameraObject.AddComponent<HealthBloodOnSceen>().bloodTexture = new Texture2D(1, 1) { name = "FightBlood" };
		StairDismount fight = enemy.AddComponent<StairDismount>();
		fight.workAlone = false;
		fight.fightCamera = camera;
		fight.attackAnimCount = new[] { 1, 1 };
		fight.bloodHitParticles = Resources.Load("FightSystem/BloodHit") as GameObject;
		fight.bloodFountainParticles = Resources.Load("FightSystem/BloodFountain") as GameObject;
		foreach (string bar in new[] { "PlayerFightEnergy", "EnemyFightEnergy" })
		{
			GameObject barObject = Make(bar);
			barObject.transform.parent = enemy.transform;
			barObject.AddComponent<EnergyBar>();
		}
		fight.playerEnergyBar = enemy.transform.Find("PlayerFightEnergy").GetComponent<EnergyBar>();
		fight.enemyEnergyBar = enemy.transform.Find("EnemyFightEnergy").GetComponent<EnergyBar>();
		enemy.AddComponent<SwipeScript>().lineRendererFadeSpeed = 2;
		enemy.SetActive(false);
		return enemy;
	}

	InLevel level;
	FightSceneMainController fights;

	// A level whose GameController runs the fights; the player stands 1.5 m in front of the guard.
	void LoadLevel(System.Action<InLevel> more = null)
	{
		level = InLevel.Load(l =>
		{
			fights = l.gameController.AddComponent<FightSceneMainController>();
			fights.unifiedFightScene = FightScenePrefab();
			fights.unifiedFattyFightScene = FightScenePrefab();
			fights.minWaitTimeForAttackAfterDefende = fights.maxWaitTimeForAttackAfterDefende = 3;
			FightWeaponController weapons = l.gameController.AddComponent<FightWeaponController>();
			weapons.fistDamage = new[] { 200, 240, 280, 320 };
			foreach (string texture in new[] { "UP", "DOWN", "LEFT", "RIGHT", "UR", "UL", "DR", "DL" })
				Set(weapons, "swipeTexture" + texture, new Texture2D(1, 1) { name = "Swipe" + texture });
			weapons.finishHimTexture = new Texture2D(1, 1) { name = "FinishHim" };
			l.player.transform.position = new Vector3(0, 0, 1.5f);
			more?.Invoke(l);
		});
	}

	// The only fight scene in play: the pooled one the fight brought in at the fight spot.
	StairDismount BroughtInFightScene(Vector3 spot)
	{
		StairDismount fight = Assert.Single(Object.FindObjectsOfType<StairDismount>());
		Assert.Equal(spot, fight.transform.position);
		PlayerLoop.RunFrames(3);
		return fight;
	}

	// Once the enemy's attack is over the "finish him" prompt shows and a swipe takes half his energy.
	static void LandFirstSwipe(StairDismount fight)
	{
		Assert.Equal(100, fight.enemyEnergyBar.valueCurrent);
		for (int frame = 0; frame < 1500 && !GUI.Drawn.Any(l => l.Contains("FinishHim")); frame++)
			PlayerLoop.RunFrame();
		HostInput.Swipe(300, 320, 700, 320);
		PlayerLoop.RunFrames(10);
		Assert.Equal(50, fight.enemyEnergyBar.valueCurrent);
	}

	static void TapOnBody(StairDismount fight)
	{
		Vector3 onBody = fight.fightCamera.WorldToScreenPoint(fight.transform.Find("FightEnemySpine").position);
		HostInput.Tap(onBody.x, Screen.height - onBody.y);
	}

	// The enemy guards, then attacks (the counter-attack windows the player misses cost energy);
	// once its attack is over the "finish him" prompt shows and the player's swipes land. A tap on
	// the enemy's body finishes him and the fight ends with the player as the winner; the used
	// scene goes.
	void WinFight(StairDismount fight)
	{
		LandFirstSwipe(fight);
		HostInput.Swipe(700, 320, 300, 320);
		PlayerLoop.RunFrames(10);
		Assert.Equal(0, fight.enemyEnergyBar.valueCurrent);
		TapOnBody(fight);
		PlayerLoop.RunFrames(3);
		Assert.True(fight.GetComponent<RagdollHelper>().ragdolled);
		Assert.True(fights.playerIsFighting);
		PlayerLoop.RunSeconds(6);
		Assert.False(fights.playerIsFighting);
		Assert.True(fight == null);
	}

	[Fact]
	public void SwipesThatLandLowerTheEnemysEnergyAndThePlayerWins()
	{
		LoadLevel();
		DonePlayerHealth playerHealth = level.player.GetComponent<DonePlayerHealth>();
		DoneEnemyHealth guardHealth = level.guard.GetComponent<DoneEnemyHealth>();

		// The guard sees the player next to it: the frontal fight starts and the level is left.
		PlayerLoop.RunSeconds(1);
		Assert.True(fights.playerIsFighting);
		Assert.Equal(FightSceneMainController.FightKind.Frontal, fights.actualFightKind);
		Assert.Same(level.guard, fights.actualEnemyToFight);
		Assert.False(level.guard.activeSelf);
		Assert.Equal(new Vector3(-5000, -5000, -5000), level.player.transform.position);
		float healthBeforeFight = playerHealth.health;

		StairDismount fight = BroughtInFightScene(new Vector3(0, 0, 1.5f));
		Assert.Equal((int)healthBeforeFight - 20, fight.playerEnergyBar.valueCurrent);
		WinFight(fight);
		Assert.True(fight.fightPlayerHealth < healthBeforeFight - 20);
		Assert.Equal(DoneEnemyHealth.GuardHealthStatus.Dead, guardHealth.guardHealthStatus);
		Assert.Equal(fight.fightPlayerHealth, playerHealth.health);
		Assert.Equal(new Vector3(0, 0, 1.5f), level.player.transform.position);
		Assert.True(level.player.GetComponent<CapsuleCollider>().enabled);
		NoExceptions();
	}

	[Fact]
	public void ARoundThatRunsOutEndsInADrawThatHurtsTheGuardAndPausesTheFights()
	{
		LoadLevel();
		DoneEnemyHealth guardHealth = level.guard.GetComponent<DoneEnemyHealth>();
		PlayerLoop.RunSeconds(1);
		StairDismount fight = BroughtInFightScene(new Vector3(0, 0, 1.5f));
		LandFirstSwipe(fight);

		// The round runs out; the next swipe starts finish-him as a draw, and a tap on the body ends it.
		PlayerLoop.RunSeconds(fights.fightRoundMaxTime);
		HostInput.Swipe(700, 320, 300, 320);
		PlayerLoop.RunFrames(10);
		TapOnBody(fight);
		for (int frame = 0; frame < 300 && fights.playerIsFighting; frame++)
			PlayerLoop.RunFrame();
		Assert.False(fights.playerIsFighting);
		Assert.Equal(50, guardHealth.health);
		PlayerLoop.RunSeconds(1);
		Assert.False(fights.playerIsFighting);
		NoExceptions();
	}

	[Fact]
	public void FourFightsInARowEachStartFromAFreshFightScene()
	{
		// Three more guards stand 30 m apart, out of each other's sight; a player of a higher level
		// has the health for four fights. Each round the player stands 1.5 m in front of the next guard.
		LoadLevel(l =>
		{
			l.playerInfo.GetComponent<PlayerInformation>().StartingHealth = 300;
			for (int i = 1; i < 4; i++)
				LevelScene.Guard(new Vector3(30 * i, 0, 0), new Vector3(30 * i, 0, 0));
		});
		for (int round = 0; round < 4; round++)
		{
			Vector3 spot = new Vector3(30 * round, 0, 1.5f);
			for (int frame = 0; frame < 300 && !fights.playerIsFighting; frame++)
				PlayerLoop.RunFrame();
			GameObject guard = fights.actualEnemyToFight;
			Assert.Equal(new Vector3(30 * round, 0, 0), guard.transform.position);
			WinFight(BroughtInFightScene(spot));
			Assert.Equal(DoneEnemyHealth.GuardHealthStatus.Dead, guard.GetComponent<DoneEnemyHealth>().guardHealthStatus);
			Assert.Equal(spot, level.player.transform.position);
			Assert.NotNull(Camera.main);
			level.player.transform.position = spot + new Vector3(30, 0, 0);
		}
		NoExceptions();
	}

	[Fact]
	public void AWeakPlayerFallsToTheOpeningBlowAndTheGuardWins()
	{
		LoadLevel();
		DonePlayerHealth playerHealth = level.player.GetComponent<DonePlayerHealth>();
		playerHealth.cinematicCameraEndSource = Resources.Load("Cinematics/PlayerDeadCamera") as GameObject;
		playerHealth.cinematicCameraEndSource.AddComponent<CinematicShow>();
		playerHealth.TakeDamage(85);
		PlayerLoop.RunSeconds(1);
		Assert.False(fights.playerIsFighting);
		Assert.True(playerHealth.playerDead);
		Assert.True(level.guard.activeSelf);
		Assert.Equal(100f, level.guard.GetComponent<DoneEnemyHealth>().health);
		Assert.Equal(new Vector3(0, 0, 1.5f), level.player.transform.position);
		NoExceptions();
	}
}
