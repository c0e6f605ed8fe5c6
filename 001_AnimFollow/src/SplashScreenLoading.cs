using UnityEngine;

/// <summary>
/// The splash scene's loader: starts the cloud sign-in and opens the title screen when it has
/// finished or failed. The sign-in object ("SplashScreenRetrievedInformation") is kept, because
/// the title screen reads its result.
/// </summary>
public class SplashScreenLoading : MonoBehaviour
{
	public CloudServicesLogInFromMainScreen cloudServicesLogIn;
	
	void Start ()
	{
		cloudServicesLogIn.OnSaveGameSelected = SaveGameSelected;
		cloudServicesLogIn.LogInForCloudAuthentication();
	}
	
	// A slot picked in the cloud saved-game picker; the sign-in then calls NowCanLoadGame.
	void SaveGameSelected ()
	{
		Debug.Log("Cloud save slot selected");
	}
	
	public void NowCanLoadGame ()
	{
		DontDestroyOnLoad(cloudServicesLogIn.gameObject);
		Application.LoadLevel("TitleScreen");
	}
}
