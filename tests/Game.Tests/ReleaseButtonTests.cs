using UnityEngine;
using Xunit;

public class ReleaseButtonTests : EngineTest
{
	// A touch control on the touch-control layer, as the level places them.
	static GameObject Control(string name, Vector3 position, GameObject parent = null)
	{
		GameObject control = TitleScene.Obj(name, null, parent);
		control.layer = LevelScene.TouchControlLayer;
		control.transform.position = position;
		control.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
		return control;
	}

	static void TapOn(Vector3 position)
	{
		Vector3 screen = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().WorldToScreenPoint(position);
		HostInput.Tap(screen.x, Screen.height - screen.y);
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void ReleaseLeavesEveryHideAndDropsTheDraggedBody()
	{
		Vector3 hidePlace = new Vector3(0.8f, 0, 3), guardPlace = new Vector3(2, 0, 3);
		// A hide place and the guard 3 m ahead of the player on his right, the guard's back turned, with the
		// touch control on its body; the player's hand and spring that drag a body.
		InLevel level = InLevel.Load(l =>
		{
			l.player.GetComponent<TouchLogic>().TouchControlLayerMask = 1 << LevelScene.TouchControlLayer;
			HideControlResources hide = Control("TouchControl_HideHere", hidePlace).AddComponent<HideControlResources>();
			hide.hidedCamera = TitleScene.Obj("HideCamera", null, hide.gameObject).AddComponent<Camera>();
			CameraHeightController height = l.player.AddComponent<CameraHeightController>();
			height.enabled = false;
			l.player.GetComponent<SwipeRotation>().cameraHeightController = height;
			AnimationControllerAndSync actions = l.player.GetComponent<AnimationControllerAndSync>();
			actions.playerCameraPivot = GameObject.Find("PlayerCameraPivot").transform;
			actions.hideHereAudioClip = new AudioClip();
			actions.playerHandForDrag = TitleScene.Obj("PlayerHandForDrag", null, l.player);
			GameObject spring = TitleScene.Obj("DragSpring");
			spring.AddComponent<Rigidbody>();
			spring.AddComponent<SpringJoint>();
			l.player.AddComponent<GuardDragController>().springObject = spring;
			l.guard.transform.position = GameObject.Find("Waypoint_01").transform.position = guardPlace;
			Control("TouchControl_StealthEnemyAttack", guardPlace, l.guard).AddComponent<TouchControlFacePlayer>();
		});
		ReleaseActionsManager release = GameObject.Find("ButtonReleaseAction").GetComponent<ReleaseActionsManager>();
		HideEscapeController hidden = level.player.GetComponent<HideEscapeController>();

		// Each hide shows the button with its unhide action, and each tap on it leaves the hide place.
		for (int hide = 0; hide < 2; hide++)
		{
			TapOn(hidePlace);
			Assert.True(hidden.playerIsHidden);
			Assert.True(release.GetComponent<GUITexture>().enabled);
			Assert.Same(release.buttonTextureList[0], release.GetComponent<GUITexture>().texture);
			HostInput.Tap(790, 590);
			PlayerLoop.RunFrames(2);
			Assert.False(hidden.playerIsHidden);
			Assert.False(release.GetComponent<GUITexture>().enabled);
		}

		// The guard shot dead, its body dragged; the button drops it.
		DoneEnemyHealth body = level.guard.GetComponent<DoneEnemyHealth>();
		body.ragdollBody.gameObject.SendMessageUpwards("ApplyGunDamage", new float[] { 100, 0, 0, -1, guardPlace.x, 1, guardPlace.z });
		PlayerLoop.RunFrames(2);
		TapOn(guardPlace);
		AnimationControllerAndSync actions = level.player.GetComponent<AnimationControllerAndSync>();
		Assert.Equal(AnimationControllerAndSync.PlayerActionStatus.Dragging, actions.playerActionStatus);
		Assert.Same(release.buttonTextureList[1], release.GetComponent<GUITexture>().texture);
		HostInput.Tap(790, 590);
		PlayerLoop.RunFrames(2);
		Assert.Equal(AnimationControllerAndSync.PlayerActionStatus.Normal, actions.playerActionStatus);
		Assert.False(hidden.playerIsHidden);
		Assert.False(release.GetComponent<GUITexture>().enabled);
		NoExceptions();
	}
}
