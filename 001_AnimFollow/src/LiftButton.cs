using UnityEngine;

public class LiftButton : MonoBehaviour
{
		void OnGUI ()
		{
				// Pressing does what the T key does in ChangeScene: loads its LevelName.
				if (GUI.Button (new Rect (10, 10, 50, 50), "SALI")) {
						Application.LoadLevel (FindObjectOfType<ChangeScene> ().LevelName);
				}
		}
}
