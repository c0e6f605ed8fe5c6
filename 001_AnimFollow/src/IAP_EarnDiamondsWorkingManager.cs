using UnityEngine;

/// <summary>
/// The free-diamonds panel of the IAP screen ("1 - IAP_FreeButtons"): its video button shows
/// whether an ad is available, and a tap on it asks for a video that pays diamonds.
/// </summary>
public class IAP_EarnDiamondsWorkingManager : MonoBehaviour
{
	public GameObject watchAdButton;
	public Texture adAvailableTexture;
	public Texture adNotAvailableTexture;
	
	private AdColonyManager adColonyManager;
	private Camera menuCamera;
	private RaycastHit rayHitInfo = new RaycastHit();
	
	// Called by MainScreen.Awake before the panel is hidden.
	public void Initialize ()
	{
		adColonyManager = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<AdColonyManager>();
		menuCamera = GameObject.FindGameObjectWithTag("MainMenuCamera").GetComponent<Camera>();
	}
	
	public void SetAdButtonForAdAvailability ()
	{
		if (adColonyManager.CheckADColonyIsAvailable())
			watchAdButton.GetComponent<Renderer>().material.mainTexture = adAvailableTexture;
		else
			watchAdButton.GetComponent<Renderer>().material.mainTexture = adNotAvailableTexture;
	}
	
	void Update ()
	{
		if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
		{
			Ray ray = menuCamera.ScreenPointToRay(Input.GetTouch(0).position);
			if (Physics.Raycast(ray, out rayHitInfo, 100) && rayHitInfo.collider.gameObject == watchAdButton)
			{
				if (adColonyManager.CheckADColonyIsAvailable())
					adColonyManager.RequestVideoADForDiamonds();
			}
		}
	}
}
