/*
 * Turns thisXform from right-stick input. SetInput scales the stick by 0.1, applies the inversion
 * setting and then runs CustomUpdate. CustomUpdate accumulates the angle, clamps it and lerps the
 * local rotation toward it.
 */
using UnityEngine;
#pragma warning disable 0618

//mouse look for using with fps input
[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLookiPhone : MonoBehaviour
{
		public enum RotationAxes
		{
				MouseXAndY= 0,
				MouseX = 1,
				MouseY = 2
		}

		public RotationAxes axes = RotationAxes.MouseXAndY;
	
		float index1;
		float index2;
			
		public float sensitivityX = 15f;
		public float sensitivityY = 15f;
	
		public float minimumX = -360f;
		public float maximumX = 360f;
	
		public float minimumY = -60f;
		public float maximumY = 60f;
	
		public float rotationY = 0f;
		public float rotationX = 0f;
	
		public float smoothing = 2f;
	
		public int Invert = 0;
	
		float inputX = 0f;
		float inputY = 0f;
		
		public Transform thisXform;
		
		public void CustomUpdate ()
		{////Only called when touching a screen
		
				// Any mode other than MouseX, including MouseXAndY, turns only around the local X
				// axis.
				if (axes == RotationAxes.MouseX) {////Only x axis  //from left to right               
						rotationX += inputX * sensitivityX;
             
						rotationX = ClampAngle (rotationX, minimumX, maximumX);
             
						// The lerp factor is deltaTime × 10 / smoothing. At 60 fps with smoothing
						// 2 that is about 0.083 per call.
						thisXform.localRotation = Quaternion.Lerp (thisXform.localRotation, Quaternion.Euler (0f, rotationX, 0f), ((Time.deltaTime * 10f) / smoothing)); 
				} else {////Only y axis
              
						rotationY += inputY * sensitivityY;
             
						rotationY = ClampAngle (rotationY, minimumY, maximumY);
             
						thisXform.localRotation = Quaternion.Lerp (thisXform.localRotation, Quaternion.Euler (rotationY, 0f, 0f), ((Time.deltaTime * 10f) / smoothing));  
				}
		}

		void Awake ()
		{
		}

		/// <summary>
		/// Wraps by at most one turn before clamping. For example, 400 becomes 40, which stays 40
		/// within -60..60.
		/// </summary>
		public static float ClampAngle (float angle, float min, float max)
		{
		
				if (angle < -360F) {
						angle += 360F;
				}
				if (angle > 360F) {
						angle -= 360F;
				}
				return Mathf.Clamp (angle, min, max);		
		}

		public void SetInput (Vector2 rightStickInput)
		{
				inputX = rightStickInput.x * 0.1f;
				// Invert 0 negates Y and Invert 1 keeps it. Any other value leaves inputY at its
				// previous value.
				if (Invert == 0) {
						inputY = rightStickInput.y * -0.1f;
				}
				if (Invert == 1) {
						inputY = rightStickInput.y * 0.1f;
				}
		
				CustomUpdate ();///Called In Moblie Game
		}
}
