/*
 * Hands the FxPro effect between the main camera and this camera. While this camera works and
 * effects are on, only the local FxPro runs.
 */
using UnityEngine;

public class PostProcessingOtherCameraManager : MonoBehaviour {

	public bool postProcessingEffectsEnabled;

	private FxPro localFxPro;
	private FxPro playerCameraFxPro;

	void Awake () 
	{
		localFxPro = GetComponent<FxPro>();
		playerCameraFxPro = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<FxPro>();
	}
	
	public void SetPostProcessingEffectStatus(bool _active)
	{
		postProcessingEffectsEnabled = _active;
	}
	
	public void CameraIsWorking(bool _isWorking)
	{
		if(_isWorking)
		{
			if(postProcessingEffectsEnabled)
			{
				playerCameraFxPro.enabled = false;
				localFxPro.enabled = true;
			}
			else
			{
				localFxPro.enabled = false;
			}
		}
		else
		{
			// With effects off, only the local FxPro is switched off, and the main camera's FxPro
			// is left as it was.
			if(postProcessingEffectsEnabled)
			{
				localFxPro.enabled = false;
				playerCameraFxPro.enabled = true;
			}
			else
			{
				localFxPro.enabled = false;
			}
		}
	}
}
