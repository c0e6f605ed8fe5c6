/*
 * On the player's entry, cuts the fullscreen resolution to an eighth per side (1920 by 1080
 * becomes 240 by 135) and removes itself.
 */
using UnityEngine;

public class ReduceScreenResolution : MonoBehaviour {
	
	private float reduceResolutionTimer;
	public float reduceResolutionWaitTime;
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag=="Player")
		{
			Screen.SetResolution((Screen.width / 8), (Screen.height / 8), true);

			Destroy(gameObject);
		}
	}
}
