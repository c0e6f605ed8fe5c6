/*
 * Aims or places a camera relative to a target transform on each LateUpdate. With smooth on, it
 * only turns toward the target. With smooth off, it orbits behind the target at a fixed distance
 * while easing yaw and height. The Change methods retarget or reshape the orbit, and ChangeTarget
 * with no argument goes back to the Player-tagged transform found in Start.
 */
using UnityEngine;

public class CinematicCameraController : MonoBehaviour {

	private Transform _transform;

	private Transform defaultTarget;
	public Transform target;
	public float rotationAngle;
	public float heightAdjustment;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float damping = 6.0f;
	public bool smooth = true;
	public float minDistance = 10.0f;

	void Start () {

		_transform = this.transform;

		defaultTarget = GameObject.FindGameObjectWithTag("Player").transform;

	}
	
	void LateUpdate () {

		if(smooth){

			SmoothLookAt(target);

		}else{

			if (!target)
				return;

			var wantedRotationAngle = target.eulerAngles.y+rotationAngle;
			var wantedHeight = target.position.y + height;

			var currentRotationAngle = _transform.eulerAngles.y;
			var currentHeight = _transform.position.y;

			// Damping times deltaTime is the share of the gap closed each frame, so
			// rotationDamping 3 at 0.02 s closes 6% of the remaining angle.
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

			var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

			// Only yaw and height are eased. The horizontal position is rebuilt from the target
			// each frame, distance units back along the eased yaw.
			_transform.position = target.position;

			_transform.position -= currentRotation * Vector3.forward * distance;

			_transform.position = new Vector3(_transform.position.x, currentHeight, _transform.position.z);

			_transform.LookAt(target.position + Vector3.up * heightAdjustment);
		
		}

	}

	public void ChangeHeightParameter (float _height) {

		height = _height;

	}

	public void ChangeRotationParameter (float _rotation) {

		rotationAngle = _rotation;

	}

	public void ChangeTarget (Transform _target = null) {

		if(_target == null){
			this.target = defaultTarget;
		}else{
			this.target = _target;
		}

	}

	private void SmoothLookAt(Transform _target){

		if (_target) {

			if(smooth){

				Quaternion rotation = Quaternion.LookRotation(_target.position - _transform.position);

				_transform.rotation = Quaternion.Slerp(_transform.rotation, rotation, Time.deltaTime * damping);

			}else{

				_transform.rotation = Quaternion.FromToRotation(-Vector3.forward, (new Vector3(_target.position.x, _target.position.y, _target.position.z)-_transform.position).normalized);
			
			}
		}

	}

}
