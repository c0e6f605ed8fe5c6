using UnityEngine;

// Builds the splash scene, the first one: its loader and the sign-in object whose result the title scene reads.
public static class SplashScene
{
	public static void Build()
	{
		CloudServicesLogInFromMainScreen login = TitleScene.Obj("SplashScreenRetrievedInformation").AddComponent<CloudServicesLogInFromMainScreen>();
		login.gameIcon = new Texture2D(64, 64);
		login.splashScreenLoading = TitleScene.Obj("SplashScreen").AddComponent<SplashScreenLoading>();
		login.splashScreenLoading.cloudServicesLogIn = login;
	}
}
