using UnityEngine;

/// <summary>
/// On the MainCamera: turns the camera's FxPro post-processing on or off from the saved option
/// (0 = off).
/// </summary>
public class CameraPostProcessingEffectManager : MonoBehaviour
{
	public void SetPostProcessingEffects (int _postProcessLevel)
	{
		GetComponent<FxPro>().enabled = _postProcessLevel > 0;
	}
}
