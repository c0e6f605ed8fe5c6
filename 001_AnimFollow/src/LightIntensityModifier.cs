/*
 * Makes a Light drift in brightness. A coroutine started in Start waits a random time, 0.5 to 5
 * seconds by default. It then ramps the intensity toward a random low or high target, switching
 * direction after each ramp; direction starts at 1, so the first ramp goes up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LightIntensityModifier : MonoBehaviour {

	private Light thisLight;
	private float actualLightIntensity;
	public float intensityChangeSpeed = 2.0f;
	public float intensityChangeStep = 0.1f;
	private float intensityToReach;
	private int direction = 1;
	public Vector2 intensityChangesWaitTime = new Vector2 (0.5f, 5); 
	private Vector2 intensityLimit = new Vector2 (0.3f, 1.5f); 
	private Vector2 intensityRandomLimit = new Vector2 (0.8f, 1.1f); 

	private void Start (){
		thisLight = GetComponent<Light>();
		actualLightIntensity = thisLight.intensity;
		intensityToReach = UnityEngine.Random.Range(intensityLimit.x, intensityRandomLimit.x);

		StartCoroutine(LightUpdate());
	}

	private IEnumerator LightUpdate() {
		
		while(true){
			yield return new WaitForSeconds(UnityEngine.Random.Range(intensityChangesWaitTime.x, intensityChangesWaitTime.y));

			switch (direction) {
			case 0:
				intensityToReach = GetIntensityToReach(direction);
				while (thisLight.intensity > intensityToReach) { 
					yield return null;
					// The change per frame is step × speed × deltaTime. With the defaults that is
					// 0.1 × 2 = 0.2 per second, so moving from 1.2 down to 0.5 takes about 3.5 s.
					thisLight.intensity -= intensityChangeStep * intensityChangeSpeed * Time.deltaTime;
				}
				direction = 1;
				break;
			case 1:
				intensityToReach = GetIntensityToReach(direction);
				while (thisLight.intensity < intensityToReach) { 
					yield return null;
					thisLight.intensity += intensityChangeStep * intensityChangeSpeed * Time.deltaTime;
				}
				direction = 0;
				break;
			}
		}
	}

	/// <summary>
	/// Direction 0 draws between the two x limits and direction 1 between the two y limits; any
	/// other value returns 0.
	/// </summary>
	public float GetIntensityToReach(int _direction){
		if (_direction == 0){
			return UnityEngine.Random.Range(intensityLimit.x, intensityRandomLimit.x);
		}else if (_direction == 1){
			return UnityEngine.Random.Range(intensityLimit.y, intensityRandomLimit.y);
		}
		return 0;
	}
}
