using UnityEngine;

/// <summary>
/// Title screen look (inspector field of TitleScreen): after a skip the title comes in from black,
/// otherwise it shows at once.
/// </summary>
public class TitleScreenAnimations : MonoBehaviour
{
	public float fadeTime = 1f;
	private float fadeAlpha = 0f;
	
	// Cover the screen in black and let it clear over fadeTime seconds.
	public void StartFade ()
	{
		fadeAlpha = 1f;
	}
	
	public void ShowWithoutFade ()
	{
		fadeAlpha = 0f;
	}
	
	void Update ()
	{
		if (fadeAlpha > 0f)
			fadeAlpha -= Time.deltaTime / fadeTime;
	}
	
	void OnGUI ()
	{
		if (fadeAlpha > 0f)
		{
			GUI.depth = -10;
			GUI.color = new Color(0f, 0f, 0f, fadeAlpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
			GUI.color = Color.white;
		}
	}
}
