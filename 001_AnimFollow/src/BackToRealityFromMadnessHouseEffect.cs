/*
 * Plays the same two-phase flicker-then-fade line overlay as BackToRealityEffect, with the same
 * shared timers and the same call to MadnessEffectManager.DisableAllEffect when the fade ends.
 * There are three differences. effectPlane must be assigned in the Inspector, because Start reads
 * it directly. MadnessEffectManager is found through a scene object with that name. The
 * madness-house variant draws red lines instead of white.
 */
using UnityEngine;
using System.Collections;

public class BackToRealityFromMadnessHouseEffect : MonoBehaviour {
	public MeshRenderer effectPlane;
	public bool enableEffect = false;
	
	public bool enableMadnessHouseEffect = false;

	public float minThickTime = 0.1f;
	public float maxThickTime = 0.8f;
	public float minThickness = 0.1f;
	public float maxThickness = 5.0f;
	public float alphaFadeSpeed = 0.2f;
	
	float durationTimer = 0;
	public float durationWaitTime = 0;
	/// <summary>
	/// Must be positive for the fade to end; for example, 1.0 per frame brings thickness from 20
	/// below 0 in 21 frames.
	/// </summary>
	public float lineThicknessReduction = 0.0f;
	bool disableEffect = false;
	
	float ticknessAccumulator = 0.5f;
	float lineThickness = 0.5f;
	float lineAlpha = 0.0f;
	float thicknessTimer = 0;
	public float thicknessWaitTime = 0;
	
	Material planeMaterial;
	
	MadnessEffectManager madnessEffectManager;
	
	// Use this for initialization
	void Start () {
		// effectPlane is not looked up here, so it must already be set.
		planeMaterial = effectPlane.materials[0];
		planeMaterial.SetFloat("_Thickness", 20);
		planeMaterial.SetColor("_Color", new Color(1, 1, 1, 0));
		effectPlane.enabled = false;
		// Requires a scene object named MadnessEffectManager that carries that component.
		madnessEffectManager = GameObject.Find("MadnessEffectManager").GetComponent<MadnessEffectManager>();
	}
	
	public void EnableBackToRealityEffect(){
		enableEffect = true;
		StartCoroutine(StartBackToRealityEffect());
	}
	
	public void EnableBackToRealityEffectForMadnessHouse(){
		enableMadnessHouseEffect = true;
		StartCoroutine(StartBackToRealityEffectForMadnessHouse());
	}
	
	IEnumerator StartBackToRealityEffect(){

		while(enableEffect){
			yield return new WaitForSeconds(0.0f);
			effectPlane.enabled = true;
			planeMaterial.SetFloat("_Offset", Random.Range(0.0f, 0.1f));
			if(!disableEffect){
				thicknessTimer += Time.deltaTime;
				// The random thickness shows only on the frame the timer expires, with 20 on all
				// other frames; alpha rises by alphaFadeSpeed per flash, e.g. 0.25 reaches full
				// opacity in four flashes.
				if(thicknessTimer > thicknessWaitTime){
					Color colorTemp = planeMaterial.GetColor("_Color");
					lineAlpha += alphaFadeSpeed;

					planeMaterial.SetColor("_Color", new Color(1, 1, 1, lineAlpha));
					planeMaterial.SetFloat("_Thickness", lineThickness);
					thicknessWaitTime = Random.Range(minThickTime, maxThickTime);
					thicknessTimer = 0;
				}else{
					planeMaterial.SetFloat("_Thickness", 20);
					lineThickness = Random.Range(minThickness, maxThickness);	
				}
				
				durationTimer += Time.deltaTime;
				// After durationWaitTime seconds, the loop stops flashing and starts thinning from
				// 20.
				if(durationTimer > durationWaitTime){
					disableEffect = true;
					planeMaterial.SetFloat("_Thickness", 20);
				}
			}else{
				lineThickness = planeMaterial.GetFloat("_Thickness");
				lineThickness -= lineThicknessReduction;
				planeMaterial.SetFloat("_Thickness", lineThickness);
				
				if(planeMaterial.GetFloat("_Thickness") < 0){
					planeMaterial.SetFloat("_Thickness", 20);
					planeMaterial.SetColor("_Color", new Color(1, 1, 1, 0));
					lineAlpha = 0;
					effectPlane.enabled = false;
					enableEffect = false;
					durationTimer = 0;
					disableEffect = false;
					
					madnessEffectManager.DisableAllEffect();
				}
			}
		}	
	}
	
	IEnumerator StartBackToRealityEffectForMadnessHouse(){

		while(enableMadnessHouseEffect){
			yield return new WaitForSeconds(0.0f);
			effectPlane.enabled = true;
			planeMaterial.SetFloat("_Offset", Random.Range(0.0f, 0.1f));
			if(!disableEffect){
				thicknessTimer += Time.deltaTime;
				if(thicknessTimer > thicknessWaitTime){
					Color colorTemp = planeMaterial.GetColor("_Color");
					lineAlpha += alphaFadeSpeed;
					// The madness-house variant draws red lines.
					planeMaterial.SetColor("_Color", new Color(1, 0, 0, lineAlpha));
					planeMaterial.SetFloat("_Thickness", lineThickness);
					thicknessWaitTime = Random.Range(minThickTime, maxThickTime);
					thicknessTimer = 0;
				}else{
					planeMaterial.SetFloat("_Thickness", 20);
					lineThickness = Random.Range(minThickness, maxThickness);	
				}
				
				durationTimer += Time.deltaTime;
				// The madness-house variant ends its flicker phase at half the duration.
				if(durationTimer > durationWaitTime / 2.0f){
					disableEffect = true;
					planeMaterial.SetFloat("_Thickness", 20);
				}
			}else{
				lineThickness = planeMaterial.GetFloat("_Thickness");
				lineThickness -= lineThicknessReduction;
				planeMaterial.SetFloat("_Thickness", lineThickness);
				
				if(planeMaterial.GetFloat("_Thickness") < 0){
					planeMaterial.SetFloat("_Thickness", 20);
					// Resets to a transparent red, leaving the plane hidden until the next start.
					planeMaterial.SetColor("_Color", new Color(1, 0, 0, 0));
					lineAlpha = 0;
					effectPlane.enabled = false;
					enableMadnessHouseEffect = false;
					durationTimer = 0;
					disableEffect = false;
					
					madnessEffectManager.DisableAllEffect();
				}
			}
		}	
	}

}
