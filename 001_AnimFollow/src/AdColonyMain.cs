using UnityEngine;

public class AdColonyMain : MonoBehaviour{

	private bool servingVideoRequest;

	public string adColonyAppID_Android = "YOUR_ADCOLONY_APP_ID_ANDROID";
	public string adColonyZoneID_Android = "YOUR_ADCOLONY_ZONE_ID_ANDROID";
	public string adColonyAppID_IOS = "YOUR_ADCOLONY_APP_ID_IOS";
	public string adColonyZoneID_IOS = "YOUR_ADCOLONY_ZONE_ID_IOS";

	private string adColonyAppID;					// The application ID used to integrate AdColony
	private string adColonyZoneID;					// The zone ID used to identify one of the video reward zones

	private AdColonyManager adColonyManager;

	private void Start(){
		adColonyManager = GetComponent<AdColonyManager> ();
	}

	/// <summary>
	/// Must run before PlayAVideo or CheckAdAvailability, since both use the zone ID set here.
	/// </summary>
	public void Initialize(){
		// Tell AdColony which method in this class to call when videos are complete.
		AdColony.OnVideoFinished = OnVideoFinished;

		adColonyAppID = adColonyAppID_Android;
		adColonyZoneID = adColonyZoneID_Android;

		// Configure AdColony with the keys from above and the correct app version
		AdColony.Configure("version:1.0,store:google", adColonyAppID, new string[] { adColonyZoneID });
		
	}

	public void PlayAVideo(){
		// The flag blocks a second request while one video is showing. It is cleared here if no
		// video is ready, and otherwise only when the finish callback runs.
		if(!servingVideoRequest) {
			servingVideoRequest = true;
			if(AdColony.IsVideoAvailable(adColonyZoneID)){
				AdColony.ShowVideoAd(adColonyZoneID);
			} else {
				servingVideoRequest = false;
			}
		}
	}

	public bool CheckAdAvailability()
	{
		return AdColony.IsVideoAvailable(adColonyZoneID);
	}

	// When the video is finished, call a method to grant the reward	
	private void OnVideoFinished(bool ad_was_shown) {
		servingVideoRequest = false;
		adColonyManager.VideoFinished ();
	}
}
