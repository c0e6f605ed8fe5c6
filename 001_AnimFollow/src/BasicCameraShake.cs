/*
 * Shakes the camera in local space during LateUpdate, so it runs after the frame's Update calls.
 * Translation shake nudges the position in alternating steps. In weapon aim mode it instead snaps
 * to a shoulder transform supplied through SetCameraReturnPositions. Turning the shake off puts
 * the camera back at the position captured in Awake or by FightSceneShake. Rotation shake rolls
 * the camera around its forward axis and switches speed based on its z angle.
 */
using UnityEngine;

public class BasicCameraShake : MonoBehaviour {
	Vector3 originalPosition;
	Quaternion originalRotation;
	
	WeaponGameObjectReference weaponGameObjectReference;
	Transform leftShouderTransform;
	Transform rightShouderTransform;
	
	public float rotationDegree = 10.0f;
	
	public float xTranslation = -0.2f;
	public float yTranslation = 0.2f;

	public float normalSpeed;
	public float inverseSpeed;
	
	public bool enableRotationShake = false;
	public bool enableRandomTranslationShake = false;
	
	float rotationSpeed;
	float minRotationDegree = 20;
	float maxRotationDegree = 320;
	int rotationDirection = 1;
	int xAxisDirection = 1;
	int yAxisDirection = 1;
	
	public bool cameraIsInDefaultPosition = true;

	void Awake () {
		originalPosition = transform.localPosition;
		originalRotation = transform.localRotation;
		weaponGameObjectReference = GameObject.Find("GO_Weapons").GetComponent<WeaponGameObjectReference>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(enableRandomTranslationShake){
			if(!weaponGameObjectReference.aimModeEnabled){
				if(cameraIsInDefaultPosition)
					cameraIsInDefaultPosition = false;
				
				Vector3 temp = transform.localPosition;
				// Integer Random.Range excludes 10, so 0–5 (60%) steps x and 6–9 (40%) steps y.
				// Each axis alternates sign, so successive steps on it cancel, e.g. +0.2 then -0.2
				// on x.
				if(Random.Range(0, 10) < 6){
					if(xAxisDirection == 1){
						temp.x += xTranslation;
						xAxisDirection = -1;
					}else{
						temp.x -= xTranslation;
						xAxisDirection = 1;
					}
				}else{
					if(yAxisDirection == 1){
						temp.y += yTranslation;
						yAxisDirection = -1;
					}else{
						temp.y -= yTranslation;
						yAxisDirection = 1;
					}
				}
				transform.localPosition = temp;
			}else{
				// aimModeSide 1 uses the left shoulder and 2 the right; any other value leaves the
				// position unchanged.
				if(weaponGameObjectReference.aimModeSide == 1)
					transform.localPosition = leftShouderTransform.localPosition;
				else if(weaponGameObjectReference.aimModeSide == 2)
					transform.localPosition = rightShouderTransform.localPosition;
				
				cameraIsInDefaultPosition = true;
			}
		}else{
			if(!cameraIsInDefaultPosition){
				transform.localPosition = originalPosition;
				cameraIsInDefaultPosition = true;
			}
		}
		
		
		if(enableRotationShake){
			// Direction 1 keeps normalSpeed while z is above 320 and flips otherwise; direction -1
			// keeps inverseSpeed while z is below 20. On the frame of a flip, the previous speed
			// is reused.
			if(rotationDirection == 1){
				if(transform.rotation.eulerAngles.z > maxRotationDegree){
					rotationSpeed = normalSpeed;
				}else{
					rotationDirection = -1;
				}
			}else{
				if(transform.rotation.eulerAngles.z < minRotationDegree){
					rotationSpeed = inverseSpeed;
				}else{
					rotationDirection = 1;
				}
			}
			
			// The step is per frame, not scaled by Time.deltaTime, so higher frame rates shake
			// faster.
			transform.Rotate(Vector3.forward, rotationDegree * rotationSpeed);
		}
	}
	
	/// <summary>
	/// Captures the current pose as the rest position, so switching the shake off returns here
	/// rather than to the Awake pose.
	/// </summary>
	public void FightSceneShake(){
		originalPosition = transform.localPosition;
		originalRotation = transform.localRotation;
		enableRandomTranslationShake = true;
	}
	
	/// <summary>
	/// Expects index 0 to be the left shoulder and index 1 the right.
	/// </summary>
	public void SetCameraReturnPositions(Transform[] _onShoudertransforms){
		leftShouderTransform = _onShoudertransforms[0];
		rightShouderTransform = _onShoudertransforms[1];
	}
}
