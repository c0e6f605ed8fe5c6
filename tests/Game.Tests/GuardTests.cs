/*
 * Tests the tutorial level's stealth guards: patrolling, seeing the player through the view angle
 * and around walls, raising the shared sighting alert, taking gun damage, recovering from a stun,
 * and being dragged by a spring joint once dead. LoadLevel registers a scene whose builder runs
 * BuildLevel and then the test's own guard setup, and loads it. The fields then hold the player,
 * the GameController and its sighting and logic components for the assertions.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GuardTests : EngineTest
{
	/// <summary>
	/// These are set by BuildLevel while LoadLevel runs.
	/// </summary>
	GameObject player, gameController, sphere;
	DoneLastPlayerSighting sighting;
	LevelLogicManager levelLogic;

	// The objects of the tutorial level that the guards' scripts and the GameController's look up.
	// The player's control scripts are there for the GameController's lookups but stay switched off:
	// these tests do not drive the player.
	void BuildLevel()
	{
		GameObject info = Make("PlayerInformation", "PlayerInformation");
		info.AddComponent<PlayerInformation>();
		BoosterSaveState boosters = info.AddComponent<BoosterSaveState>();
		Make("UsefullScripts", "UsefullScripts").AddComponent<SaveGameController>();
		GameObject cam = Make("MainCamera", "MainCamera");
		cam.AddComponent<Camera>();
		LevelScene.Equipment(info);
		LevelScene.LevelObjects();

		player = LevelScene.StealthPlayer(boosters);
		SwipeRotation swipe = player.AddComponent<SwipeRotation>();
		swipe.cameraOffsetTransform = Make("PlayerCameraPivot").transform;
		swipe.enabled = false;
		player.AddComponent<TouchLogic>().enabled = false;
		player.AddComponent<AnimationControllerAndSync>().enabled = false;
		LevelScene.Hud(player, cam);

		gameController = LevelScene.GuardsGameController();
		sighting = gameController.GetComponent<DoneLastPlayerSighting>();
		levelLogic = gameController.GetComponent<LevelLogicManager>();
		sphere = LevelScene.PlayerSphere(player);
	}

	void LoadLevel(System.Action guards)
	{
		// The guards are created after BuildLevel, because their scripts look up the player and
		// GameController that it makes.
		Application.RegisterScene("FirstLevel_Tutorial_Final", () => { BuildLevel(); guards(); });
		Application.LoadLevel("FirstLevel_Tutorial_Final");
		PlayerLoop.RunFrame();
	}

	[Fact]
	public void PatrollingGuardWalksItsWaypoints()
	{
		DoneEnemyAI guard = null;
		LoadLevel(() => guard = LevelScene.Guard(Vector3.zero, new Vector3(10, 0, 0), new Vector3(10, 0, 10)));
		// The player waits 20 m away on -x, so the guard keeps patrolling.
		player.transform.position = new Vector3(-20, 0, 0);
		// The route starts at the last waypoint, waits there, then goes round: last, first, last.
		var reached = new System.Collections.Generic.List<Vector3>();
		// The loop records each waypoint the guard comes within 0.05 m of. It skips a repeat of
		// the last one recorded, so a wait on a waypoint counts once.
		for (int frame = 0; frame < 30 * 25; frame++)
		{
			PlayerLoop.RunFrame();
			foreach (Transform waypoint in guard.patrolWayPoints)
				if (Vector3.Distance(guard.transform.position, waypoint.position) < 0.05f && (reached.Count == 0 || reached[reached.Count - 1] != waypoint.position))
					reached.Add(waypoint.position);
		}
		Assert.Equal(new[] { new Vector3(10, 0, 10), new Vector3(10, 0, 0), new Vector3(10, 0, 10) }, reached.Take(3));
		Assert.Equal(DoneEnemyAI.EnemyActions.patrol, guard.actualEnemyAction);
		NoExceptions();
	}

	// A guard standing on its only waypoint, looking along +z, with the player 8 m away at the given spot.
	DoneEnemyAI GuardFacingPlayer(Vector3 playerPosition)
	{
		DoneEnemyAI guard = null;
		LoadLevel(() => guard = LevelScene.Guard(Vector3.zero, Vector3.zero));
		player.transform.position = playerPosition;
		return guard;
	}

	[Fact]
	public void PlayerInViewWithAClearLineIsSeenAndRaisesTheAlert()
	{
		DoneEnemyAI guard = GuardFacingPlayer(new Vector3(0, 0, 8));
		PlayerLoop.RunSeconds(1);
		Assert.Equal(1, sighting.numberOfEnemyesAllerted);
		Assert.Equal(new Vector3(0, 0, 8), sighting.position);
		Assert.Equal(DoneEnemyAI.GuardBeahviourMode.Master, guard.actualGuardBeahviourMode);
		Assert.Equal(DoneEnemyAI.EnemyActions.chase, guard.actualEnemyAction);
		PlayerLoop.RunFrames(2);
		Assert.Equal(1, sighting.discoveredTimes);
		NoExceptions();
	}

	[Fact]
	public void PlayerBehindAWallOrOutsideTheViewAngleIsNotSeen()
	{
		DoneEnemyAI guard = GuardFacingPlayer(new Vector3(0, 0, 8));
		GameObject wall = Make("Wall");
		// The 4 by 4 wall stands halfway between the guard and the player and covers the height of
		// the line of sight.
		wall.transform.position = new Vector3(0, 1, 4);
		wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
		PlayerLoop.RunSeconds(2);
		Assert.False(guard.enemySeePlayer);

		Object.Destroy(wall);
		// With the wall gone, the player is 8 m behind the guard and outside its view angle. The
		// alert stays at 0 and the sighting stays at its reset position.
		player.transform.position = new Vector3(0, 0, -8);
		PlayerLoop.RunSeconds(2);
		Assert.False(guard.enemySeePlayer);
		Assert.Equal(0, sighting.numberOfEnemyesAllerted);
		Assert.Equal(sighting.resetPosition, sighting.position);
		Assert.Equal(DoneEnemyAI.EnemyActions.patrol, guard.actualEnemyAction);
		NoExceptions();
	}

	// What GunM9 sends up from the collider it hits: damage, hit normal, hit point.
	static void Shoot(DoneEnemyAI guard, float damage)
	{
		Transform body = guard.enemyHealth.ragdollBody;
		// The hit point is the ragdoll body's own position, with a hit normal of (0,0,-1).
		body.gameObject.SendMessageUpwards("ApplyGunDamage", new float[] { damage, 0, 0, -1, body.position.x, body.position.y, body.position.z });
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void AShotLowersTheGuardsHealthAndASecondKillsIt()
	{
		DoneEnemyAI guard = GuardFacingPlayer(new Vector3(0, 0, -8));
		PlayerLoop.RunSeconds(1);
		Shoot(guard, 60);
		// The 60 damage leaves 40 of the guard's health, and the hit alone is enough to make the
		// guard chase.
		Assert.Equal(40f, guard.enemyHealth.health);
		Assert.Equal(DoneEnemyHealth.GuardHealthStatus.Alive, guard.enemyHealth.guardHealthStatus);
		Assert.Equal(DoneEnemyAI.EnemyActions.chase, guard.actualEnemyAction);

		Shoot(guard, 60);
		// The second 60 would take 40 to -20, but health is asserted at 0. The guard is dead,
		// counted, rewarded in money, listed for the level end, ragdolled, and its navigation
		// agent is off.
		Assert.Equal(0f, guard.enemyHealth.health);
		Assert.Equal(DoneEnemyHealth.GuardHealthStatus.Dead, guard.enemyHealth.guardHealthStatus);
		Assert.Equal(1, levelLogic.totalKilledEnemies);
		Assert.Equal(levelLogic.guardKilledMoneyReward, levelLogic.pickedMoney);
		Assert.Contains(guard.gameObject, gameController.GetComponent<EndLevelController>().deadGuardInLevel);
		Assert.True(guard.GetComponent<FallController>().ragdolled);
		Assert.False(guard.nav.enabled);
		NoExceptions();
	}

	[Fact]
	public void AStunnedGuardGetsUpAndSearches()
	{
		DoneEnemyAI guard = GuardFacingPlayer(new Vector3(0, 0, -8));
		guard.enemyHealth.stunTimeAfterPlayerStun = 5;
		PlayerLoop.RunSeconds(1);
		// This is called directly in place of the animation event. The stun then lasts the 5
		// seconds set above.
		guard.enemyHealth.StunAnimationCompleted();
		PlayerLoop.RunSeconds(1);
		Assert.Equal(DoneEnemyHealth.GuardHealthStatus.BeingStunned, guard.enemyHealth.guardHealthStatus);
		Assert.Equal(1, levelLogic.totalStunnedEnemies);
		Assert.True(guard.GetComponent<FallController>().ragdolled);
		Assert.False(guard.nav.enabled);

		PlayerLoop.RunSeconds(8);
		// Eight seconds is past the 5-second stun, so the guard is back up, out of the ragdoll,
		// searching, with navigation on.
		Assert.Equal(DoneEnemyHealth.GuardHealthStatus.Alive, guard.enemyHealth.guardHealthStatus);
		Assert.False(guard.GetComponent<FallController>().ragdolled);
		Assert.Equal(DoneEnemyAI.EnemyActions.search, guard.actualEnemyAction);
		Assert.True(guard.nav.enabled);
		NoExceptions();
	}

	[Fact]
	public void TheDeadBodyIsDraggedByThePlayersHand()
	{
		DoneEnemyAI guard = GuardFacingPlayer(new Vector3(0, 0, -8));
		GameObject spring = Make("DragSpring");
		spring.AddComponent<Rigidbody>();
		SpringJoint joint = spring.AddComponent<SpringJoint>();
		GuardDragController drag = player.AddComponent<GuardDragController>();
		drag.springObject = spring;
		GameObject hand = Make("PlayerHandForDrag");
		hand.transform.parent = player.transform;
		// The drag controller finds the hand by this name under the player; the hand sits slightly
		// ahead and to the side at chest height.
		hand.transform.localPosition = new Vector3(0.3f, 1, 0.5f);
		PlayerLoop.RunSeconds(1);
		Shoot(guard, 100);
		Rigidbody body = guard.enemyHealth.ragdollBody.GetComponent<Rigidbody>();

		// AnimationControllerAndSync.StartMovingGuard hands the body to the drag controller.
		drag.Initialize(hand, guard.enemyHealth);
		PlayerLoop.RunFrames(3);
		Assert.Same(body, joint.connectedBody);
		Assert.Equal(drag.spring, joint.spring);
		Assert.Equal(drag.drag, body.drag);
		// The dragged body hangs on the joint with the controller's spring strength and drag. The
		// spring object is kinematic so it can follow the hand by position.
		Assert.True(spring.GetComponent<Rigidbody>().isKinematic);
		player.transform.position += new Vector3(2, 0, 0);
		PlayerLoop.RunFrames(2);
		// After the player moves 2 m along x, the spring object is back at the hand within two
		// frames.
		Assert.Equal(hand.transform.position, spring.transform.position);

		drag.StopDragging();
		PlayerLoop.RunFrames(2);
		// StopDragging disconnects the body from the joint.
		Assert.Null(joint.connectedBody);
		NoExceptions();
	}
}
