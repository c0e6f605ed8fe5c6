/*
 * Fades a black plane in front of a camera by stepping the alpha of its material once per frame.
 * Start caches the renderer's material, hides the plane and picks its layer from this object's
 * name. Each entry method starts a coroutine that writes the shared actualAlpha into that material
 * until it is fully black or fully clear. DestroyBlackPlane cuts a running fade short through
 * destroyBlackPlaneEnabled, which each fade clears when it starts.
 */
using UnityEngine;
using System.Collections;

public class CameraFadeCoverPlaneManager : MonoBehaviour {

	public MeshRenderer meshRenderer;
	public float fadeSpeed;

	public bool enableFTBAR;
	public bool enableFTB;
	public bool enableFTT;
	public bool enableDestroy;

	private Material fadingMaterial;
	bool destroyBlackPlaneEnabled;

	private float actualAlpha;
	private Color blackColor;
	private Color transparentColor;

	private GameObject _gameObject;
	private int layerMaskInt = 2;

	private int startingEnemyCubeLayerMask = 18;
	private int startingPlayerCubeLayerMask = 19;

	void Start () {

		_gameObject = this.gameObject;

		fadingMaterial = meshRenderer.material;

		blackColor = new Color(0,0,0,1);
		transparentColor = new Color(0,0,0,0);

		meshRenderer.enabled = false;

		// Objects named neither "Enemy_Camera" nor "Camera" keep the plane's existing layer.
		if(_gameObject.name == "Enemy_Camera"){
			meshRenderer.gameObject.layer = startingEnemyCubeLayerMask;
		}else if(_gameObject.name == "Camera"){
			meshRenderer.gameObject.layer = startingPlayerCubeLayerMask;
		}

	}


	void EnableBlackScreenAndRemainBlack () {
		StartCoroutine(StartFadeToBlackAndRemainBlack());
	}

	void EnableBlackScreen () {
		StartCoroutine(StartFadeToBlack());
	}

	void DisableBlackScreen () {
		StartCoroutine(StartFadeToTransparent());
	}

	void DestroyBlackPlane () {
		meshRenderer.enabled = false;
		destroyBlackPlaneEnabled = true;
	}

	IEnumerator StartFadeToBlackAndRemainBlack () {
	
		destroyBlackPlaneEnabled = false;
		meshRenderer.enabled = true;

		fadingMaterial.color = transparentColor;
		actualAlpha = 0f;

		// Each frame adds smoothDeltaTime * fadeSpeed. With fadeSpeed 2 and 0.016 s frames, alpha
		// rises 0.032 per frame and reaches 1 in about 32 frames. fadeSpeed must be positive, or
		// the loop ends only through DestroyBlackPlane.
		while (fadingMaterial.color.a < 1 && !destroyBlackPlaneEnabled) {
			actualAlpha += Time.smoothDeltaTime * fadeSpeed;
			fadingMaterial.color = new Color(0,0,0,actualAlpha);
			yield return new WaitForSeconds(0f);
		}

		// The plane stays visible once black and is hidden here only when the fade was cut short.
		if(destroyBlackPlaneEnabled){
			meshRenderer.enabled = false;
			destroyBlackPlaneEnabled = false;
		}

	}

	IEnumerator StartFadeToBlack () {

		destroyBlackPlaneEnabled = false;
		meshRenderer.enabled = true;

		fadingMaterial.color = transparentColor;
		actualAlpha = 0f;

		while (fadingMaterial.color.a < 1 && !destroyBlackPlaneEnabled) {
			actualAlpha += Time.smoothDeltaTime * fadeSpeed;
			fadingMaterial.color = new Color(0,0,0,actualAlpha);
			yield return new WaitForSeconds(0f);
		}

		// Once black is reached the renderer is hidden, so the screen clears in one step.
		meshRenderer.enabled = false;
		destroyBlackPlaneEnabled = false;


	}

	IEnumerator StartFadeToTransparent () {

		destroyBlackPlaneEnabled = false;
		meshRenderer.enabled = true;

		fadingMaterial.color = blackColor;
		actualAlpha = 1f;

		while (fadingMaterial.color.a > 0 && !destroyBlackPlaneEnabled) {
			actualAlpha -= Time.smoothDeltaTime * fadeSpeed;
			fadingMaterial.color = new Color(0,0,0,actualAlpha);
			yield return new WaitForSeconds(0f);
		}

		meshRenderer.enabled = false;
		destroyBlackPlaneEnabled = false;

	}





}
