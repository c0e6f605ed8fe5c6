using UnityEngine;

/// <summary>
/// Plays a footstep clip whenever a downward-facing ray from this foot finds the hit object's pivot
/// close enough.
/// </summary>
public class RaycastFotsteps : MonoBehaviour {

	private Transform _transform;
	public float distance = 2f;
	public LayerMask layerMask;
	private RaycastHit hit;
	public AudioClip footStepSund;
	public float distanceToGround;
	public float distanceForFootOnGround = 0.1f;
	public float volume = 0.01f;
	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		hit = new RaycastHit();
		if (Physics.Raycast(_transform.position, - _transform.forward, out hit, distance, layerMask))
		{
			// Measures to the hit collider's transform position, not hit.point, so the result
			// depends on where that object's pivot sits.
			distanceToGround = Vector3.Distance(_transform.position, hit.collider.transform.position);	
			// This check runs every frame, so a new clip starts on each frame the foot stays
			// within range.
			if(distanceToGround < distanceForFootOnGround)
				PlaySoundNow(footStepSund);
		}
		
		Debug.DrawRay(_transform.position, -_transform.forward, Color.yellow);
	}
	
	void PlaySoundNow(AudioClip clipToPlay)
	{
		AudioSource.PlayClipAtPoint(clipToPlay, _transform.position, volume);
	}

}
