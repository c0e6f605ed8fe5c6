/*
 * Finds the ApplicationStateManager on the GameController-tagged object at start, then checks each
 * frame for Escape.
 */
using UnityEngine;

public class AndroidControl : MonoBehaviour {
	public ApplicationStateManager applicationStateManager_ABS;

		void Start ()
		{
			applicationStateManager_ABS = GameObject.FindGameObjectWithTag("GameController").GetComponent<ApplicationStateManager>();
		}

		void Update(){

			if(Input.GetKeyDown(KeyCode.Escape)){
			}

		
		}
}
