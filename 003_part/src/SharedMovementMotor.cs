using UnityEngine;

/// <summary>
/// Unity calls Start once, before this component's first Update.
/// </summary>
[System.Serializable]
public class SharedMovementMotor : MonoBehaviour {
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	
	public void Main () {}
}
