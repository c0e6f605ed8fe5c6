/*
 * Drives the light memory board with scripted taps. Build sets up four lit buttons in a row and
 * waits until level 1 accepts input. Tap turns a button number into a screen point. The facts
 * check that the right order moves the board through levels, and that a wrong order clears the
 * pressed state and returns to level 1.
 */
using UnityEngine;
using Xunit;

public class MemoryGameTests : EngineTest
{
	lightControl game;
	Camera cam;

	void Build()
	{
		cam = Make("Camera", "MainCamera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject board = Make("Board");
		game = board.AddComponent<lightControl>();
		Light[] lights = new Light[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject button = Make("#" + (i + 1));
			button.transform.position = new Vector3(i * 2 - 3, 0, 0);
			button.AddComponent<BoxCollider>();
			lights[i] = button.AddComponent<Light>();
		}
		game.light1 = lights[0];
		game.light2 = lights[1];
		game.light3 = lights[2];
		game.light4 = lights[3];
		game.startGame = true;
		// Seven seconds covers the board's start-up, after which canPlay and level1 must both be
		// set.
		PlayerLoop.RunSeconds(7);
		Assert.True(game.canPlay);
		Assert.True(game.level1);
	}

	void Tap(int button)
	{
		// Button n sits at x = 2(n - 1) - 3, as placed in Build: button 1 at -3, button 4 at 3.
		// The y is flipped because WorldToScreenPoint counts from the bottom and Tap is given
		// Screen.height - p.y.
		Vector3 p = cam.WorldToScreenPoint(new Vector3((button - 1) * 2 - 3, 0, 0));
		HostInput.Tap(p.x, Screen.height - p.y);
		PlayerLoop.RunFrames(2);
	}

	[Fact]
	public void TheRightSequenceOpensTheNextLevel()
	{
		Build();
		foreach (int b in new[] { 1, 2, 3, 4 })
			Tap(b);
		Assert.Equal(-1, game.indexArr);
		PlayerLoop.RunSeconds(3);
		Assert.False(game.level1);
		PlayerLoop.RunSeconds(2.5f);
		Assert.True(game.level2);

		// Level 2's own order is checked against level 2, and level 3 follows.
		foreach (int b in new[] { 2, 1, 4, 3 })
			Tap(b);
		PlayerLoop.RunSeconds(7);
		Assert.True(game.level3);
		NoExceptions();
	}

	[Fact]
	public void AWrongSequenceStartsLevelOneAgain()
	{
		Build();
		foreach (int b in new[] { 2, 1, 3, 4 })
			Tap(b);
		PlayerLoop.RunSeconds(3);
		Assert.Equal(new int[4], game.pushLigthContol);
		Assert.False(game.level2);
		PlayerLoop.RunSeconds(5);
		Assert.True(game.level1);
		NoExceptions();
	}
}
