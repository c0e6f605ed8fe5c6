using UnityEngine;

/// <summary>
/// GUI.Button by the name of a custom style of the current skin; a null name draws the skin's
/// plain button.
/// </summary>
public static class GUIButton
{
	public static bool Button (Rect rect, string text, string styleName)
	{
		GUIStyle style = (styleName == null) ? GUI.skin.button : GUI.skin.GetStyle(styleName);
		return GUI.Button(rect, text, style);
	}
}
