using UnityEngine;

// Builds the objects that the title scene's scripts look up, as the scene would hold them.
public static class TitleScene
{
	public static void Build()
	{
	}
}
