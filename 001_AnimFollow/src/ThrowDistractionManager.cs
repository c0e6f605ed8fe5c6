/*
 * Throws the object this component sits on out of the player's hand. ThrowDistraction only sets a
 * flag. Update then keeps the Rigidbody asleep while the player's throw animation plays, and
 * afterwards frees the object and launches it along the player's facing, tilted by the swipe
 * pitch. LateUpdate clears the animation flag after 0.25 s.
 */
using UnityEngine;

public class ThrowDistractionManager : MonoBehaviour
{
	public float _forceToApply;
	float pitchFromSwiperotation;
	public float throwDistractionWaitAnimTime;
	float throwDistractionTimer;
	private float waitTimeToDisableAnim = 0.25f;
	private float timerForDisableAnim;
	private float pitchToApply = -1000;
	
	GameObject player;
	Animator playerAnimator;

	SwipeRotation swipeRotation;

	bool distractionThrowed;

	void Awake()
	{
		GetComponent<Rigidbody>().Sleep();
	}
	
	// Use this for initialization
	void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
		swipeRotation = GameObject.FindGameObjectWithTag("Player").GetComponent<SwipeRotation>();
	}
	
	// Update is called once per frame
	void Update()
	{
		if(distractionThrowed)
		{
				GetComponent<Rigidbody>().Sleep();
		
			if(pitchToApply == -1000){//calc just once the dir, on the first update of this script
				// Computed on the first flagged frame only, with -1000 marking "not yet set"; a
				// swipe pitch of 10 gives 15.
				pitchToApply = -swipeRotation.pitch + 25; 
				playerAnimator.SetBool("ThrowObject",true);
			}
			
			throwDistractionTimer += Time.deltaTime;
			
			// The object is woken and unparented 0.025 s before launch, so it no longer follows
			// the player when its velocity is set.
			if(throwDistractionTimer > throwDistractionWaitAnimTime-0.025f)
			{
			
					GetComponent<Rigidbody>().WakeUp();
					transform.parent = null;
			}
		
			if(throwDistractionTimer > throwDistractionWaitAnimTime)
			{
				Vector3 direction = player.transform.forward; 
				direction.y= 0;
				direction.Normalize();
				// The horizontal part has length 1, so with y = sin(15°) ≈ 0.26 the elevation
				// comes out a little under 15°; the speed is always _forceToApply.
				direction.y = Mathf.Sin(pitchToApply*Mathf.Deg2Rad);
			
				GetComponent<Rigidbody>().velocity = direction.normalized* _forceToApply;

				distractionThrowed = false;
				throwDistractionTimer = 0;
			}//end wait time
		}//end if distraction thrown
		
	}//End Update
	
	void LateUpdate()
	{
		if(distractionThrowed){
			timerForDisableAnim += Time.deltaTime;
		if(timerForDisableAnim > waitTimeToDisableAnim)
		{
					playerAnimator.SetBool("ThrowObject",false);
					timerForDisableAnim = 0;
				
		}
		}
	}
	
	void ThrowDistraction()
	{
	distractionThrowed = true;
	

	}
}
