/*
 * Plays random footstep clips while the player moves and fades a looping breath sound in while
 * running and out otherwise. Each LateUpdate reads the Speed parameter and the tag of the current
 * state on animator layer 0. The tag picks the sneak, walk or run repeat time and clip pair, and
 * the ambient index from LevelAudioController picks which FootSounds set supplies the clips.
 */
using UnityEngine;

public class PlayFootSound : MonoBehaviour
{					
	public LevelAudioController levelAudioController;
	public AudioClip breathClip;
	/// <summary>
	/// Indexed by levelAudioController.actualAmbient, so that value must stay below the array
	/// length, which is 3 by default.
	/// </summary>
	public FootSounds[] footSounds = new FootSounds[3];
	public float volume = 0.3f;
	public float maxBreathVolume = 0.05f;
	private float breathFadeSpeed = 0.5f;
	public float timeToRepeatSneakSound;
	public float timeToRepeatWalkSound;
	public float timeToRepeatRunSound;
	private float timer;
	private SwipeRotation swipeRotation;
	private Animator animator;
	private AnimatorStateInfo stateInfo;   // stateInfo from animator	
	private float playerSpeed;
	private Transform _transform;
	


	private void Awake()
	{
		animator = GetComponent<Animator>();
		swipeRotation = GetComponent<SwipeRotation>();
		_transform = transform;
		// breath chase
		GetComponent<AudioSource>().volume = 0;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().clip = breathClip;
		GetComponent<AudioSource>().Play();
	}

	private void LateUpdate()
	{		
		if(swipeRotation.playerIsMoving)
		{
			playerSpeed = animator.GetFloat("Speed");
			stateInfo = animator.GetCurrentAnimatorStateInfo(0);	// animation layer 0			
			
			if(stateInfo.IsTag("Sneak"))
			{
				timer += Time.deltaTime;
				// The interval shrinks as speed grows: with timeToRepeatSneakSound 0.5 and Speed
				// 2, a step plays every 0.25 s; at Speed 0 the threshold is infinite and no step
				// plays.
				if( timer > timeToRepeatSneakSound/Mathf.Abs(playerSpeed))
				{
					// Integer Random.Range excludes the maximum, so this picks clip 1 or clip 2
					// with even odds.
					if(Random.Range(0, 2) < 1)
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].sneakFootClip_1);
					else
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].sneakFootClip_2);

					timer=0;
				}
				
				if(GetComponent<AudioSource>().volume > 0)
					GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, breathFadeSpeed * Time.deltaTime);
			}
			else
			if(stateInfo.IsTag("Walk"))
			{
				timer += Time.deltaTime;
				if( timer > timeToRepeatWalkSound/Mathf.Abs(playerSpeed))
				{
					if(Random.Range(0, 2) < 1)
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].walkFootClip_1);
					else
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].walkFootClip_2);

					timer=0;
				}
				
				if(GetComponent<AudioSource>().volume > 0)
					GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, breathFadeSpeed * Time.deltaTime);
			}
			else
			if(stateInfo.IsTag("Run"))
			{
				timer += Time.deltaTime;
				if( timer > timeToRepeatRunSound / Mathf.Abs(playerSpeed))
				{
					if(Random.Range(0, 2) < 1)
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].runFootClip_1);
					else
						PlaySoundNow(footSounds[levelAudioController.actualAmbient].runFootClip_2);

					timer=0;
				}
				
				if(GetComponent<AudioSource>().volume < maxBreathVolume)
					GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, maxBreathVolume, breathFadeSpeed * Time.deltaTime);
			}	
		}
		else
		{
			// Resetting the timer makes the first step after the player starts moving again wait a
			// full interval.
			timer=0;
			if(GetComponent<AudioSource>().volume > 0)
				GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, breathFadeSpeed * Time.deltaTime);
		}
	}
	
	void PlaySoundNow(AudioClip clipToPlay)
	{
		AudioSource.PlayClipAtPoint(clipToPlay, _transform.position, volume);
	}

}
