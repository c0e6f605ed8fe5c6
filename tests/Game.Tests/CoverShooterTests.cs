/*
 * Exercises a level's cover-shooter section. A trigger under the objective holds inactive enemies,
 * their waypoint paths and the player's cover points. Once the player walks in, the enemies run
 * their paths into crouched cover and shoot on a timer, the player is placed at a cover, and
 * on-screen arrows move him between covers. BuildSection lays out that hierarchy on LevelScene's
 * level, and StartSection moves the player into the trigger. The tests then run frames and check
 * enemy state, player position, arrow visibility, the level's end list and the logic mode.
 */
using SWS;
using UnityEngine;
using Xunit;

public class CoverShooterTests : EngineTest
{

	/// <summary>
	/// These are set by BuildSection, which every test calls first.
	/// </summary>
	GameObject gc, player, trigger;

	// The section as a level lays it out: under the objective, an activation trigger holding the
	// (inactive) enemies, their paths and the player's cover points; the arrow buttons in front of
	// the player's camera.
	void BuildSection(int enemies)
	{
		gc = LevelScene.Build(false);
		gc.AddComponent<ShootingEnemy_Manager>();
		gc.AddComponent<ShootingEnemy_PlayerController>();
		player = GameObject.FindGameObjectWithTag("Player");
		Camera camera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		foreach (string side in new[] { "Left", "Right" })
		{
			GameObject arrow = LevelScene.Obj("ShootingEnemy_SwitchCover_" + side);
			arrow.layer = LevelScene.TouchControlLayer;
			arrow.transform.parent = camera.transform;
			arrow.AddComponent<MeshRenderer>();
			arrow.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
			ArrowSwitchCoverButton button = arrow.AddComponent<ArrowSwitchCoverButton>();
			button.referenceCamera = camera;
			// The arrows sit 2 units in front of the camera, at 15% and 85% across and halfway up
			// the viewport. They use the touch-control layer so that taps can reach them.
			button.onScreenposition = new Vector3(side == "Left" ? 0.15f : 0.85f, 0.5f, 2f);
		}

		trigger = LevelScene.Obj("ShootingEnemies_ActivationTrigger_1");
		trigger.transform.parent = GameObject.Find("Objective_1").transform;
		// The trigger is at z 20, which is also where every enemy path ends.
		trigger.transform.position = new Vector3(0, 0, 20);
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		trigger.AddComponent<ShootingEnemies_ActivationTrigger>();
		for (int i = 0; i < 2; i++)
		{
			GameObject cover = LevelScene.Obj("PlayerCover_" + i);
			cover.transform.parent = trigger.transform;
			// The first cover at x -3 is where the section places the player; the second at x 3 is
			// the one the right arrow moves him to.
			cover.transform.position = new Vector3(i == 0 ? -3 : 3, 0, 0);
			cover.AddComponent<PlayerCoverObject>();
		}
		for (int i = 0; i < enemies; i++)
		{
			GameObject path = LevelScene.Obj("DestinationPath_" + i);
			path.transform.parent = trigger.transform;
			path.AddComponent<PathManager>();
			path.AddComponent<ShootingEnemy_DestinationPath>().destinationPathInfo = new DestinationPathInfo
			{
				movementKind = DestinationPath_MovementKind.Normal_Run,
				actionKind = DestinationPath_ActionKind.None,
				attackKind = DestinationPath_AttackKind.Crouched
			};
			// Enemy i's path is offset 4·i along x. Enemy 0 runs (0,0,40), then (0,0,30), and ends
			// at (2,0,20).
			float x = i * 4;
			foreach (Vector3 p in new[] { new Vector3(x, 0, 40), new Vector3(x, 0, 30), new Vector3(x + 2, 0, 20) })
			{
				GameObject waypoint = LevelScene.Obj("Waypoint");
				waypoint.transform.parent = path.transform;
				waypoint.transform.position = p;
			}

			GameObject enemy = LevelScene.Obj("ShootingEnemy_" + i, "ShootingEnemy");
			enemy.transform.parent = trigger.transform;
			enemy.AddComponent<Animator>();
			enemy.AddComponent<CapsuleCollider>();
			enemy.AddComponent<splineMove>();
			enemy.AddComponent<ShootingEnemy_AI>();
			enemy.AddComponent<ShootingEnemy_Health>();
			ShootingEnemy_Shooting shooting = enemy.AddComponent<ShootingEnemy_Shooting>();
			shooting.weaponKind = ShootingEnemy_WeaponKind.Gun;
			// ~0 sets every bit, so the enemy's shots can hit any layer.
			shooting.shootingLayerMask = ~0;
			// The enemies start inactive, so nothing moves before the trigger activates the
			// section.
			enemy.SetActive(false);
		}
		PlayerLoop.RunFrames(2);
	}

	// The player walks into the section's activation trigger.
	void StartSection()
	{
		// The player is placed at the trigger's centre, and one frame lets the trigger register
		// him.
		player.transform.position = trigger.transform.position;
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void EnemyWalksItsPathTakesCoverAndShootsThePlayerOnItsTimer()
	{
		BuildSection(1);
		// The level start reseeds Random from the tick count; a fixed seed aims the enemy alike on every run.
		Random.InitState(1);
		DonePlayerHealth health = player.GetComponent<DonePlayerHealth>();
		float full = health.health;
		StartSection();
		Assert.Equal(LevelLogicManager.GameLogicMode.ShootingEnemies, gc.GetComponent<LevelLogicManager>().gameLogicMode);
		ShootingEnemy_AI enemy = GameObject.Find("ShootingEnemy_0").GetComponent<ShootingEnemy_AI>();
		Assert.Equal(ShootingEnemy_AI.ShootingEnemy_EnemyState.Walking, enemy.enemyState);

		PlayerLoop.RunSeconds(1);
		// After 1 second the enemy is somewhere between the path's first and last z, and has not
		// fired yet.
		Assert.InRange(enemy.transform.position.z, 21f, 39f);
		Assert.Equal(full, health.health);

		PlayerLoop.RunSeconds(3.8f);
		// At 4.8 s the enemy is at its last waypoint in its cover pose, and the player is still
		// unhurt.
		Assert.Equal(new Vector3(2, 0, 20), enemy.transform.position);
		Assert.Equal(3, enemy.GetComponent<Animator>().GetInteger("StandingKind"));
		Assert.Equal(full, health.health);

		PlayerLoop.RunSeconds(6);
		// About 6 seconds later the shooting timer has fired at least once.
		Assert.True(health.health < full, "the player was not shot");
		NoExceptions();
	}

	[Fact]
	public void WalkingIntoTheTriggerAgainDoesNotRestartTheSection()
	{
		BuildSection(1);
		StartSection();
		PlayerLoop.RunFrame();  // the section has taken the player out to his first cover
		StartSection();
		// Re-entering the trigger leaves one entry in the end list; the section's enemies are not
		// added a second time.
		Assert.Single(gc.GetComponent<EndLevelController>().shootingEnemiesInLevel);
		NoExceptions();
	}

	[Fact]
	public void ArrowsSwitchThePlayerBetweenTheSectionsCovers()
	{
		BuildSection(1);
		StartSection();
		PlayerLoop.RunFrames(2);
		MeshRenderer left = GameObject.Find("ShootingEnemy_SwitchCover_Left").GetComponent<MeshRenderer>();
		MeshRenderer right = GameObject.Find("ShootingEnemy_SwitchCover_Right").GetComponent<MeshRenderer>();
		Assert.Equal(new Vector3(-3, 0, 0), player.transform.position);
		Assert.False(left.enabled);
		// At the leftmost cover the left arrow is hidden and only the right one is shown.
		Assert.True(right.enabled);

		// This tap lands on the hidden left arrow's spot and does not move the player.
		HostInput.Tap(144, 320);
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(-3, 0, 0), player.transform.position);

		HostInput.Tap(816, 320);
		PlayerLoop.RunFrames(3);
		// The right arrow moves the player to the other cover and swaps which arrow is shown.
		Assert.Equal(new Vector3(3, 0, 0), player.transform.position);
		Assert.True(left.enabled);
		Assert.False(right.enabled);

		HostInput.Tap(144, 320);
		PlayerLoop.RunFrames(3);
		Assert.Equal(new Vector3(-3, 0, 0), player.transform.position);
		NoExceptions();
	}

	[Fact]
	public void EnemiesShotDeadLeaveTheLevelEndListAndCloseTheSection()
	{
		BuildSection(2);
		StartSection();
		PlayerLoop.RunFrames(2);
		EndLevelController end = gc.GetComponent<EndLevelController>();
		GameObject first = GameObject.Find("ShootingEnemy_0"), second = GameObject.Find("ShootingEnemy_1");
		// Both enemies are listed in the order they appear under the trigger.
		Assert.Equal(new[] { first, second }, end.shootingEnemiesInLevel);

		// GunM9 body hits: damage, hit normal, hit point.
		for (int i = 0; i < 3; i++)
			first.SendMessageUpwards("ApplyGunDamage", new float[] { 40, 0, 0, -1, 0, 1, 30 }, SendMessageOptions.DontRequireReceiver);
		PlayerLoop.RunFrames(2);
		// Three body hits of 40 each kill the first enemy, which leaves the list while the section
		// is still running.
		Assert.Equal(new[] { second }, end.shootingEnemiesInLevel);
		Assert.True(first.GetComponent<Animator>().GetBool("Dead"));
		Assert.Equal(LevelLogicManager.GameLogicMode.ShootingEnemies, gc.GetComponent<LevelLogicManager>().gameLogicMode);

		second.SendMessageUpwards("ApplyGunDamageHeadShot", new float[] { 40, 0, 0, -1, 0, 1, 30 }, SendMessageOptions.DontRequireReceiver);
		PlayerLoop.RunFrames(2);
		Assert.Empty(end.shootingEnemiesInLevel);
		// A single head shot kills the second enemy and adds one to the head-shot count. With the
		// list empty, the mode returns to Stealth and the right arrow's collider is switched off.
		Assert.Equal(LevelLogicManager.GameLogicMode.Stealth, gc.GetComponent<LevelLogicManager>().gameLogicMode);
		Assert.Equal(1, gc.GetComponent<LevelLogicManager>().headShottedEnemies);
		Assert.False(GameObject.Find("ShootingEnemy_SwitchCover_Right").GetComponent<BoxCollider>().enabled);
		NoExceptions();
	}
}
