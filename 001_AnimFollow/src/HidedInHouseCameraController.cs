/*
 * Keeps a secondary camera's rotation matched to the main camera every frame while it is enabled,
 * leaving its own position fixed.
 */
using UnityEngine;

public class HidedInHouseCameraController : MonoBehaviour {

	private Camera playerCamera;
	private Transform _transform;
	private Camera thisCamera;
	public Transform[] hiddenTerrorPointList = new Transform[0];
		
	// Use this for initialization
	void Start () {
		// Found once by the MainCamera tag, so it must exist by Start.
		playerCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		_transform = transform;
		thisCamera = GetComponent<Camera>();
	}
	
	// Update is called once per frame
	void Update () {
		if(thisCamera.enabled)
		{
			_transform.rotation = playerCamera.transform.rotation;
		}
	}
}
