using UnityEngine;

/// <summary>
/// On the LoadingCube: puts the loading picture on the cube before a mission or the tutorial loads,
/// and hands it to ActualMissionData for the scenes that follow.
/// </summary>
public class LoadingScreenManager : MonoBehaviour
{
	public Texture loadingTexture;
	
	public void SetLoadingTexture ()
	{
		GetComponent<Renderer>().material.mainTexture = loadingTexture;
		GameObject.FindGameObjectWithTag("Player").GetComponent<ActualMissionData>().SetLoadingTexture(loadingTexture);
	}
}
