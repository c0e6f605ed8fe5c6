using System;
using UnityEngine;

/// <summary>
/// A screen anchor for GUI elements: updateLocation() puts offset on the chosen corner or centre
/// of the current screen (GUI coordinates, top-left origin).
/// </summary>
[Serializable]
public class Location
{
	public enum Point { TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public Point pointLocation = Point.TopLeft;
	public Vector2 offset;

	public void updateLocation()
	{
		switch (pointLocation)
		{
			case Point.TopLeft:
				offset = new Vector2(0, 0);
				break;
			case Point.TopRight:
				offset = new Vector2(Screen.width, 0);
				break;
			case Point.BottomLeft:
				offset = new Vector2(0, Screen.height);
				break;
			case Point.BottomRight:
				offset = new Vector2(Screen.width, Screen.height);
				break;
			case Point.Center:
				offset = new Vector2(Screen.width / 2, Screen.height / 2);
				break;
		}
	}
}
