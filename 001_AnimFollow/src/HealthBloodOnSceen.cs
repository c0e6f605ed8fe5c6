using UnityEngine;

/// <summary>
/// Blood overlay on the player camera (or the fight camera): the lower the player's health, the
/// more visible the blood texture drawn over the screen.
/// </summary>
public class HealthBloodOnSceen : MonoBehaviour
{
	public Texture bloodTexture;
	public float maxHealth = 100f;

	private float bloodAlpha;

	public void PlayerHitted(float _health)
	{
		bloodAlpha = Mathf.Clamp01(1f - _health / maxHealth);
	}

	public void FightPlayerHitted(float _health)
	{
		PlayerHitted(_health);
	}

	public void ResetBloodOnScreen()
	{
		bloodAlpha = 0f;
	}

	void OnGUI()
	{
		if (bloodAlpha > 0f)
		{
			Color guiColor = GUI.color;
			GUI.color = new Color(guiColor.r, guiColor.g, guiColor.b, bloodAlpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bloodTexture);
			GUI.color = guiColor;
		}
	}
}
