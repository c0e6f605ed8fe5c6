/*
 * Plays a flickering line overlay on a plane found by name, then thins it out and hides it. Each
 * enabler sets its flag and starts a coroutine that steps once per frame. In the first phase the
 * coroutine jitters the shader offset and flashes a random line thickness at random intervals,
 * raising the alpha with each flash. This continues until the elapsed time passes
 * durationWaitTime, or half of it in the madness-house variant. In the second phase the thickness
 * shrinks every frame; once it drops below 0, the material, timers and flag are reset and
 * MadnessEffectManager.DisableAllEffect is called. Both coroutines share the same timers and phase
 * flag.
 */
using UnityEngine;
using System.Collections;

public class BackToRealityEffect : MonoBehaviour {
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
	/// Must be positive for the fade to end: starting from 20, a reduction of 0.5 per frame goes
	/// below 0 after 41 frames.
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
		// Needs a scene object named CameBackToRealityPlane; its first material is hidden (alpha
		// 0, thickness 20) until an effect starts.
		effectPlane = GameObject.Find("CameBackToRealityPlane").GetComponent<MeshRenderer>();
		planeMaterial = effectPlane.materials[0];
		planeMaterial.SetFloat("_Thickness", 20);
		planeMaterial.SetColor("_Color", new Color(1, 1, 1, 0));
		effectPlane.enabled = false;
		madnessEffectManager = GetComponent<MadnessEffectManager>();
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
			// WaitForSeconds(0) resumes on a later frame, so each iteration is one frame step
			// measured with Time.deltaTime.
			yield return new WaitForSeconds(0.0f);
			effectPlane.enabled = true;
			planeMaterial.SetFloat("_Offset", Random.Range(0.0f, 0.1f));
			if(!disableEffect){
				thicknessTimer += Time.deltaTime;
				// The stored random thickness is shown only on the frame the timer expires; every
				// other frame shows 20 and rolls a new value. Each flash raises alpha by
				// alphaFadeSpeed, so with 0.2 the lines reach full opacity after five flashes.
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
				// Once durationWaitTime seconds have passed, the loop switches to the thinning
				// phase, starting from thickness 20.
				if(durationTimer > durationWaitTime){
					disableEffect = true;
					planeMaterial.SetFloat("_Thickness", 20);
				}
			}else{
				lineThickness = planeMaterial.GetFloat("_Thickness");
				lineThickness -= lineThicknessReduction;
				planeMaterial.SetFloat("_Thickness", lineThickness);
				
				// Restores the hidden state so the effect can be started again.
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
					planeMaterial.SetColor("_Color", new Color(1, 1, 1, lineAlpha));
					planeMaterial.SetFloat("_Thickness", lineThickness);
					thicknessWaitTime = Random.Range(minThickTime, maxThickTime);
					thicknessTimer = 0;
				}else{
					planeMaterial.SetFloat("_Thickness", 20);
					lineThickness = Random.Range(minThickness, maxThickness);	
				}
				
				durationTimer += Time.deltaTime;
				// The madness-house variant ends its flicker phase after half the duration.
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
					planeMaterial.SetColor("_Color", new Color(1, 1, 1, 0));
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
