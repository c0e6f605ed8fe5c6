using UnityEngine;

/// <summary>
/// Scene fader: a full-screen black texture drawn over the scene fades to clear when the scene
/// starts.
/// </summary>
public class ScreenFadeInOut : MonoBehaviour
{
	public Texture fadeTexture;
	public float fadeSpeed = 1.5f;

	private float fadeAlpha = 1f;

	void Update()
	{
		if (fadeAlpha > 0f)
		{
			fadeAlpha = Mathf.Lerp(fadeAlpha, 0f, fadeSpeed * Time.deltaTime);
			if (fadeAlpha <= 0.05f)
				fadeAlpha = 0f;
		}
	}

	void OnGUI()
	{
		if (fadeAlpha > 0f)
		{
			Color guiColor = GUI.color;
			GUI.color = new Color(0f, 0f, 0f, fadeAlpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeTexture);
			GUI.color = guiColor;
		}
	}
}
