/*
 * Places a cover-switch button at a viewport point of the reference camera, and it starts hidden.
 * Enabling the button shows its mesh and turns on its collider so it can be hit. SwitchCover
 * passes the request to the ShootingEnemy_PlayerController that was last set.
 */
using UnityEngine;

public class ArrowSwitchCoverButton : MonoBehaviour
{
		ShootingEnemy_PlayerController shootingEnemy_PlayerController;
		MeshRenderer buttonMeshRenderer;
		BoxCollider boxCollider;
		public Camera referenceCamera;
		public Vector3 onScreenposition;
		
		void Awake(){
				// The z of onScreenposition is the distance in front of the camera, so a z of zero
				// puts the button on the camera's own position.
				transform.position = referenceCamera.ViewportToWorldPoint (onScreenposition);
				buttonMeshRenderer = GetComponent<MeshRenderer> ();
				boxCollider = GetComponent<BoxCollider> ();
				DisableButton ();
			
		}
		
		public void SetCurrentShootingReference (ShootingEnemy_PlayerController _shootingEnemy_PlayerController)
		{
				shootingEnemy_PlayerController = _shootingEnemy_PlayerController;
		}
		
		public void EnableButton ()
		{
				buttonMeshRenderer.enabled = true;
				boxCollider.enabled = true;
		}
		
		public void DisableButton ()
		{
				buttonMeshRenderer.enabled = false;
				boxCollider.enabled = false;
		}
		
		public void SwitchCover ()
		{
				// SetCurrentShootingReference must have run first, because the field starts null.
				shootingEnemy_PlayerController.SwitchCover ();
		}

}
