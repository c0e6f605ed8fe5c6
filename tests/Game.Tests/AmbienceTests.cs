/*
 * Drives the ambience components (door opener, black cover plane, thunder and fog) through the
 * simulated player loop and checks what each leaves on transforms, renderers, the light and
 * RenderSettings after a set number of frames or seconds. Each test builds its objects with Make,
 * runs PlayerLoop, and asserts. Most end with NoExceptions.
 */
using UnityEngine;
using Xunit;

public class AmbienceTests : EngineTest
{
	// The player, outside the door's trigger.
	static GameObject PlayerAwayFromTheDoor()
	{
		GameObject player = Make("Player", "Player");
		// Unity reports trigger contacts only when one of the two colliders has a rigidbody, so
		// the player gets a kinematic one that the tests can still move by setting the position.
		player.AddComponent<BoxCollider>();
		player.AddComponent<Rigidbody>().isKinematic = true;
		// The player starts 10 units away and two frames run, so the loop has seen him outside the
		// trigger before a test moves him in.
		player.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunFrames(2);
		return player;
	}

	[Fact]
	public void DoorSwingsOpenWhenThePlayerEntersAndClosesWhenHeLeaves()
	{
		GameObject trigger = Make("DoorTrigger");
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		GameObject door = Make("Door");
		door.transform.parent = trigger.transform;
		DoorOpenerManager opener = trigger.AddComponent<DoorOpenerManager>();
		opener.door = door.transform;
		opener.openDoorClip = new AudioClip[] { new AudioClip() };
		// LockedDoorStaysShut leaves this field unset and expects the door to stay at 0, so it
		// relies on the default keeping the door shut.
		opener.doorLocked = false;
		GameObject player = PlayerAwayFromTheDoor();

		player.transform.position = Vector3.zero;
		PlayerLoop.RunSeconds(4);
		// After 4 seconds the door's local yaw should be about 90 degrees, meaning it is fully
		// open.
		Assert.InRange(door.transform.localEulerAngles.y, 80f, 90.5f);

		player.transform.position = new Vector3(10, 0, 0);
		PlayerLoop.RunSeconds(4);
		float y = door.transform.localEulerAngles.y;
		// Euler angles read back in 0..360, so a door that closes to just below zero reads near
		// 360, which is why both ends count as shut.
		Assert.True(y < 10f || y > 350f, "door still open at " + y);
		NoExceptions();
	}

	[Fact]
	public void LockedDoorStaysShut()
	{
		GameObject trigger = Make("DoorTrigger");
		trigger.AddComponent<BoxCollider>().isTrigger = true;
		GameObject door = Make("Door");
		DoorOpenerManager opener = trigger.AddComponent<DoorOpenerManager>();
		opener.door = door.transform;
		GameObject player = PlayerAwayFromTheDoor();
		player.transform.position = Vector3.zero;
		PlayerLoop.RunSeconds(3);
		// The third argument is the number of decimal places to compare, so the yaw must round to
		// 0.000.
		Assert.Equal(0f, door.transform.localEulerAngles.y, 3);
	}

	[Fact]
	public void CoverPlaneFadesToBlackThenHides()
	{
		GameObject cam = Make("Camera");
		GameObject plane = Make("Plane");
		MeshRenderer renderer = plane.AddComponent<MeshRenderer>();
		CameraFadeCoverPlaneManager fade = cam.AddComponent<CameraFadeCoverPlaneManager>();
		fade.meshRenderer = renderer;
		fade.fadeSpeed = 2;
		PlayerLoop.RunFrame();
		// After the first frame the plane is hidden until a message asks for it.
		Assert.False(renderer.enabled);

		// SendMessage calls the named method on every component of the camera object, which
		// reaches the fade manager.
		cam.SendMessage("EnableBlackScreen");
		PlayerLoop.RunFrames(3);
		Assert.True(renderer.enabled);
		float alpha = renderer.material.color.a;
		// With fadeSpeed 2, three frames leave the fade part way, so alpha is strictly between 0
		// and 1.
		Assert.InRange(alpha, 0.01f, 0.99f);
		PlayerLoop.RunSeconds(1);
		// One second later the fade has reached full black, and the renderer is off again even
		// though alpha stays at 1 or more.
		Assert.False(renderer.enabled);
		Assert.True(renderer.material.color.a >= 1f);

		cam.SendMessage("DisableBlackScreen");
		PlayerLoop.RunFrames(3);
		Assert.True(renderer.enabled);
		cam.SendMessage("DestroyBlackPlane");
		PlayerLoop.RunFrames(2);
		// DestroyBlackPlane hides the plane while the fade-out that DisableBlackScreen began is
		// still running, so alpha is left above 0.5.
		Assert.False(renderer.enabled);
		Assert.True(renderer.material.color.a > 0.5f);
		NoExceptions();
	}

	[Fact]
	public void ThunderFlashesTheLightAndFadesBack()
	{
		GameObject sky = Make("Directional light");
		Light light = sky.AddComponent<Light>();
		light.intensity = 1;
		ThunderSimulator thunder = sky.AddComponent<ThunderSimulator>();
		// Equal bounds make the wait exactly 1 second. At 0.9 s nothing has happened, at 1.1 s the
		// intensity has doubled to 2 with a white light, and by 3.9 s it is back to 1.
		thunder.waitTimeBetweenThunders = new Vector2(1, 1);
		thunder.thundersClips = new AudioClip[] { new AudioClip() };
		PlayerLoop.RunSeconds(0.9f);
		Assert.Equal(1f, light.intensity);
		PlayerLoop.RunSeconds(0.2f);
		Assert.Equal(2f, light.intensity);
		Assert.Equal(Color.white, light.color);
		PlayerLoop.RunSeconds(2.8f);
		Assert.Equal(1f, light.intensity);
		NoExceptions();
	}

	[Fact]
	public void FogThickensWhileTheEffectIsOnAndClearsAfter()
	{
		FogController fog = Make("Fog").AddComponent<FogController>();
		PlayerLoop.RunFrame();
		Assert.False(RenderSettings.fog);
		fog.enableEffect = true;
		// Twelve frames are enough for the density to reach about 0.1 with fog on. Twelve more
		// after the effect is switched off bring it down to 0.01 or less, with fog off.
		PlayerLoop.RunFrames(12);
		Assert.True(RenderSettings.fog);
		Assert.InRange(RenderSettings.fogDensity, 0.099f, 0.111f);
		fog.enableEffect = false;
		PlayerLoop.RunFrames(12);
		Assert.False(RenderSettings.fog);
		Assert.True(RenderSettings.fogDensity <= 0.0101f);
	}
}
