/*
 * Drives scene fog through RenderSettings in one of two modes chosen in Start. With
 * enableFogForLowSetting, Start sets a fixed dense fog, shortens the camera's far plane and
 * removes the skybox, and Update then does nothing. Otherwise fog starts off, and each frame
 * Update fades it in or out depending on enableEffect.
 */
using UnityEngine;

public class FogController : MonoBehaviour {

	//LowSetting
	public bool enableFogForLowSetting = false;
	private Camera playerCamera;

	//HighSetting
	public float fogAlphaFadeSpeed = 0.1f;
	public bool enableEffect = false;
	public float fogDensityFadeSpeed = 0.01f;
	private Color fogColor;
	/// <summary>
	/// Starts at 0.01, the same floor the fade-out stops at, so a new component counts as fully
	/// faded out.
	/// </summary>
	private float fogDensity = 0.01f;

	private void Start () {
		if (enableFogForLowSetting){
				playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
				playerCamera.farClipPlane = 30;
				RenderSettings.fog = true;
				RenderSettings.skybox = null;
				RenderSettings.fogDensity = 0.07f;
				fogColor.a = 1;
		}else{
			RenderSettings.fog = false;
			fogColor = RenderSettings.fogColor;
			fogColor.a = 0;
		}
	}

	private void Update () {
		if (!enableFogForLowSetting){
			if (enableEffect){
				if (RenderSettings.fog == false) {
					RenderSettings.fog = true;
				}

				fogColor.a += fogAlphaFadeSpeed;
				RenderSettings.fogColor = fogColor;
				// Density grows per frame, not per second: from 0.01 with a step of 0.01 it passes
				// 0.1 after about nine frames.
				if (fogDensity < 0.1f) {
					fogDensity += fogDensityFadeSpeed;
					RenderSettings.fogDensity = fogDensity;
				}
			}else{
				if (fogDensity > 0.01f) {
					fogDensity -= fogDensityFadeSpeed;
					RenderSettings.fogDensity = fogDensity;
				}else{
					if (RenderSettings.fog == true) {
						fogColor.a = 0;
						RenderSettings.fog = false;
						RenderSettings.fogColor = fogColor;
					}
				}
			}
		}
	}
}
