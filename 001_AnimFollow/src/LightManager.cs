/*
 * Switches the lights tagged AmbientLight on, off or fading according to where they sit relative
 * to the player. Start and CalcolateLevelLight fill two parallel lists: each light, and its
 * intensity at that moment. A coroutine checks every light each frame, only while the stored
 * quality is above 2, and restores a light's saved intensity once it is close enough again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LightManager : MonoBehaviour {
	private GameObject[] foundedLevelLight = new GameObject[0];
	public LayerMask layerMaskInspector;
	public List<Light> levelLightList = new List<Light>();
	/// <summary>
	/// Shares indexes with levelLightList; holds the intensity each light is restored to.
	/// </summary>
	public List<float> levelLightIntensityList = new List<float>();

	public List<DoneCCTVPlayerDetection> CCTVPlayerDetectionList = new List<DoneCCTVPlayerDetection>();
	private int actualQuality;
	private PlayerInformation playerInformation;
	private Transform playerTransform;

	public float frontVisibleDistance = 20;
	public float backVisibleDistance = 6;
	public float playerFieldOfViewAngle = 140;
	public float fadeToDarkVelocity = 0.1f;

	private void Start (){
		playerTransform = GameObject.FindWithTag ("Player").transform;
		playerInformation = GameObject.FindWithTag ("PlayerInformation").GetComponent<PlayerInformation>();
		actualQuality = playerInformation.optionQuality;
		foundedLevelLight = GameObject.FindGameObjectsWithTag("AmbientLight");
		for (int i = 0; i < foundedLevelLight.Length; i++){
			Light lightComponent = foundedLevelLight[i].GetComponent<Light>();
			levelLightList.Add (lightComponent);
			levelLightIntensityList.Add (lightComponent.intensity);
		}

		StartCoroutine(CheckLigthAndCCTVFunctionality());
	}

	private IEnumerator CheckLigthAndCCTVFunctionality() {
		while(true){	
			// WaitForSeconds(0) still yields, so the check runs once per frame.
			yield return new WaitForSeconds(0);

			if (actualQuality > 2){
				for (int i = 0; i < levelLightList.Count; i++){
					if(levelLightList[i]){
						Vector3 targetDir = playerTransform.position - levelLightList[i].transform.position;
						// targetDir points from the light to the player, so a light straight ahead
						// gives an angle near 180 and one straight behind gives near 0. With the
						// default 140, angles above 70 count as front, which covers lights within
						// 110 degrees of the facing direction.
						float angle = Vector3.Angle(targetDir, playerTransform.transform.forward);
						if (angle > playerFieldOfViewAngle*0.5f){
							float distance = Vector3.Distance(playerTransform.position, levelLightList[i].transform.position);
							// Front lights switch off at once beyond frontVisibleDistance, 20
							// units by default, and return to their saved intensity within it.
							if (distance > frontVisibleDistance){
								if (levelLightList[i].enabled == true) {
									levelLightList[i].enabled = false;
								}
							}else{
								if (levelLightList[i].enabled == false || levelLightList[i].intensity != levelLightIntensityList[i]) {
									levelLightList[i].intensity = levelLightIntensityList[i];
									levelLightList[i].enabled = true;
								}
							}
						}else{
							float distance = Vector3.Distance(playerTransform.position, levelLightList[i].transform.position);
							if (distance > backVisibleDistance){
								if (levelLightList[i].enabled == true) {
									// Other lights beyond backVisibleDistance dim by
									// fadeToDarkVelocity every frame. From 1.0 at 0.1 per frame, a
									// light switches off after ten frames.
									levelLightList[i].intensity -= fadeToDarkVelocity;
									if (levelLightList[i].intensity <= 0){
										levelLightList[i].enabled = false;
									}
								}
							}else{
								if (levelLightList[i].enabled == false || levelLightList[i].intensity != levelLightIntensityList[i]) {
									levelLightList[i].intensity = levelLightIntensityList[i];
									levelLightList[i].enabled = true;
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Replaces both lists and the quality value. Intensities are read as each light shows them at
	/// this moment.
	/// </summary>
	public void CalcolateLevelLight(int _quality){
		actualQuality = _quality;
		foundedLevelLight = new GameObject[0];
		levelLightList = new List<Light>();
		levelLightIntensityList = new List<float>();
		foundedLevelLight = GameObject.FindGameObjectsWithTag("AmbientLight");
		for (int i = 0; i < foundedLevelLight.Length; i++){
			Light lightComponent = foundedLevelLight[i].GetComponent<Light>();
			levelLightList.Add (lightComponent);
			levelLightIntensityList.Add (lightComponent.intensity);
		}
	}
}
