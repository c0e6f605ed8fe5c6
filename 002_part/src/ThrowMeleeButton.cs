/*
 * Drives throw aiming. EnterInThrowMode(true) sets the ThrowIdle animator flag and starts a
 * coroutine. While setDestinationPoint stays true, that coroutine raycasts along the camera's view
 * each frame and keeps a visible marker on the hit surface. Clearing the flag through
 * EnterInThrowMode(false), DeselectThrowMode or ExplosiveDistractionSelected ends the loop on its
 * next check and hides the marker. Start must run before any of these, because it finds the
 * player's Animator and the marker's renderer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ThrowMeleeButton : MonoBehaviour {
	
	private GameObject 		player;
	
	private Animator 		animator;
	
	private bool 		setDestinationPoint											= false;
	
	private Ray 		ray;
	private RaycastHit 		rayHitInfo;

	public Camera					playerCamera;
	public LayerMask 				throwLayerMask;

	public LocomotionModeButton 				locomotionModeButton;
	public ShootModeButton 				shootModeButton;
	
	public DistractionAttackButton 				distractionAttackButton;									//Used in order to set the sendings to the melee weapon
	
	private int 		activeMeleeWeaponID												= 0;
	
	
	public bool					isCrouchedUnderSomethig											= false;
	
	public GameObject					aimingPoint;
	private MeshRenderer 				aimingPointMeshRenderer;

	public void Start()
	{
		player									= GameObject.FindGameObjectWithTag("Player");
		animator								= player.GetComponent<Animator>();
	
		aimingPointMeshRenderer					= aimingPoint.GetComponent<MeshRenderer>();
		aimingPointMeshRenderer.enabled			= false;
	}
	
	//Called from the delayed pressure
	public void EnterInThrowMode(bool _enter)
	{
		if(_enter == true)
		{
			setDestinationPoint					= true;
			
			StartCoroutine(EnableWorldPointSelection());
			
			animator.SetBool("ThrowIdle", true);
			
			// If gun aiming is active, the character is switched to walk locomotion for the throw.
			if(shootModeButton.aimModeEnabled == true)
				locomotionModeButton.SetWalkLocomotion();

		}
		else
		{
			setDestinationPoint					= false;
			
			animator.SetBool("ThrowIdle", false);
		}
		
	}
	
	public IEnumerator EnableWorldPointSelection()
	{
		aimingPointMeshRenderer.enabled			= true;
		
		while(setDestinationPoint == true)
		{
			// Waits one frame at a time, so the raycast runs once per frame.
			yield return null;
			
			// Shows the marker again if it was hidden while the loop is still running.
			if(aimingPointMeshRenderer.enabled == false)
				aimingPointMeshRenderer.enabled	= true;
				
			//send a raycast
			//grab the camera relative position, not the world relative
			if(Physics.Raycast(playerCamera.transform.position + playerCamera.transform.forward, playerCamera.transform.forward, out rayHitInfo, 1000.0f, throwLayerMask))
			{
				// The ray starts one unit ahead of the camera and reaches up to 1000 units on
				// throwLayerMask. On a hit, the marker sits at the hit point with its up axis
				// along the surface normal; on a miss, it stays where it was.
				aimingPoint.transform.position 		= rayHitInfo.point;
				aimingPoint.transform.up			= rayHitInfo.normal;
			}
		}
		
		// Runs once the flag is false, hiding the marker.
		aimingPointMeshRenderer.enabled				= false;
	}//End of EnableWorldPointSelection

	
	public void DeselectThrowMode()
	{
		setDestinationPoint						= false;
		
		animator.SetBool("ThrowIdle", false);
	}
	
	public void DisableThrowMeleeButtonAndTrowAnimation()
	{
		DeselectThrowMode();
	}
	
	public void ExplosiveDistractionSelected()
	{
		// Only ends the marker loop and leaves ThrowIdle as it is.
		setDestinationPoint						= false;
	}

	public void SetActiveMeleeWeapon(int _meleeID)
	{
		activeMeleeWeaponID						= _meleeID;
	}
}
