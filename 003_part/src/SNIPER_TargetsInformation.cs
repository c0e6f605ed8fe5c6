using UnityEngine;

[System.Serializable]
public class SNIPER_TargetsInformation : MonoBehaviour {
	
	public void AddTarget() {
		
	}
	
	// Use this for initialization
	public void Start () {
		
	}
	
	// Update is called once per frame
	public void Update () {
		
	}
	
	public void Main () {}
}
