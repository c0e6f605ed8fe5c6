/*
 * On Awake, sets a fullscreen 960 by 540 resolution and logs the screen size before and after.
 */
using UnityEngine;

public class SetStartingParameters : MonoBehaviour {
	
	void Awake () 
	{
		Debug.Log("PRIMA DI CHANGE REs -> " + Screen.width + " - " + Screen.height);
		Screen.SetResolution(1920 / 2, 1080 / 2, true);
		Debug.Log("DOPO DI CHANGE REs -> " + Screen.width + " - " + Screen.height);
	}
}
