using System;
using System.Globalization;
using UnityEngine;

// The start: plays the engine host's part. Builds the splash scene's objects, loads it (its sign-in
// opens the title scene), runs the player loop and reads one command a line from standard input.
public static class Program
{
	public static int Main(string[] args)
	{
		PlayerLoop.EchoLog = true;
		Application.RegisterScene("SplashScreen", SplashScene.Build);
		Application.RegisterScene("TitleScreen", TitleScene.Build);
		Application.LoadLevel("SplashScreen");
		PlayerLoop.RunFrame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length == 0)
				continue;
			switch (p[0])
			{
			case "tap":
				HostInput.Tap(F(p[1]), F(p[2]));
				PlayerLoop.RunFrames(2);
				break;
			case "hold":
				HostInput.Hold(F(p[1]), F(p[2]), F(p[3]));
				PlayerLoop.RunSeconds(F(p[3]));
				PlayerLoop.RunFrames(2);
				break;
			case "swipe":
				HostInput.Swipe(F(p[1]), F(p[2]), F(p[3]), F(p[4]));
				PlayerLoop.RunFrames(8);
				break;
			case "key":
				HostInput.Key((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
				PlayerLoop.RunFrames(2);
				break;
			case "wait":
				PlayerLoop.RunSeconds(F(p[1]));
				break;
			case "frames":
				PlayerLoop.RunFrames(int.Parse(p[1]));
				break;
			case "answer":
				Reign.MessageBoxManager.Answer((Reign.MessageBoxResult)Enum.Parse(typeof(Reign.MessageBoxResult), p[1], true));
				PlayerLoop.RunFrame();
				break;
			case "screen":
				Console.WriteLine(HostScreen.Dump());
				break;
			case "quit":
				return 0;
			default:
				Console.WriteLine("unknown command: " + p[0]);
				break;
			}
		}
		return 0;
	}

	static float F(string s)
	{
		return float.Parse(s, CultureInfo.InvariantCulture);
	}
}
