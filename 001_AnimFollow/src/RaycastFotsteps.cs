using UnityEngine;

/// <summary>
/// Plays a footstep clip whenever a downward-facing ray from this foot finds the hit point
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
	private bool _footOnGround;
	// Use this for initialization
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		hit = new RaycastHit();
		if (Physics.Raycast(_transform.position, - _transform.forward, out hit, distance, layerMask))
		{
			// Measures to the point where the ray hit the collider.
			distanceToGround = hit.distance;	
			// A clip starts only on the frame the foot comes within range.
			bool onGround = distanceToGround < distanceForFootOnGround;
			if(onGround && !_footOnGround)
				PlaySoundNow(footStepSund);
			_footOnGround = onGround;
		}
		else
		{
			_footOnGround = false;
		}
		
		Debug.DrawRay(_transform.position, -_transform.forward, Color.yellow);
	}
	
	void PlaySoundNow(AudioClip clipToPlay)
	{
		AudioSource.PlayClipAtPoint(clipToPlay, _transform.position, volume);
	}

}
