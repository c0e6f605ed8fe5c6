using UnityEngine;

public class LiftButton : MonoBehaviour
{
		void OnGUI ()
		{
				// Pressing only polls the T key; it simulates no key press.
				if (GUI.Button (new Rect (10, 10, 50, 50), "SALI")) {
						Input.GetKeyDown (KeyCode.T);
				}
		}
}
