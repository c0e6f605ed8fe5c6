using UnityEngine;

/// <summary>
/// Madness effect on the MadnessEffectManager object: a screenshot of the game is drawn over the
/// screen with a wave distortion for effectDuration seconds.
/// </summary>
public class DistortedImageEffectManager : MonoBehaviour {

	public bool effectActive;
	public float effectDuration = 4f;
	public float distortAmplitude = 20f;
	public float distortSpeed = 6f;

	private Texture2D screenShotTexture;
	private float effectTimer;

	public void CreateScreenShotTexture () {
		screenShotTexture = new Texture2D(Screen.width, Screen.height);
		screenShotTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
		screenShotTexture.Apply();
	}

	public void EnableDistortEffect () {
		effectTimer = 0f;
		effectActive = true;
	}

	void Update () {
		if(effectActive){
			effectTimer += Time.deltaTime;

			if(effectTimer > effectDuration){
				effectActive = false;
			}
		}
	}

	void OnGUI () {
		if(effectActive){
			// The shot sways on both axes; the sway fades out over the effect's duration.
			float fade = 1f - effectTimer / effectDuration;
			float offsetX = Mathf.Sin(effectTimer * distortSpeed) * distortAmplitude * fade;
			float offsetY = Mathf.Cos(effectTimer * distortSpeed * 0.5f) * distortAmplitude * fade;

			GUI.DrawTexture(new Rect(offsetX - distortAmplitude, offsetY - distortAmplitude, Screen.width + 2 * distortAmplitude, Screen.height + 2 * distortAmplitude), screenShotTexture);
		}
	}
}
