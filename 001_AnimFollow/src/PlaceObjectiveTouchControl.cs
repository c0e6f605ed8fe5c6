using UnityEngine;

/// <summary>
/// Objective marker that turns to face the main camera every frame and, when used, reports progress
/// and reveals an optional follow-up object.
/// </summary>
public class PlaceObjectiveTouchControl : MonoBehaviour {

	private Transform mainCameraTransform;
	private Transform _transform;
	private MeshRenderer _meshRenderer;
	private BoxCollider _boxCollider;
	public GameObject objectToShowAfterButtonPressed;

	private LevelLogicManager levelLogicManager;

	private Color whiteColor = new Color(0.57f, 0.57f, 0.57f, 1.0f);
	private Color redColor = new Color(0.57f, 0.0f, 0.0f, 1.0f);

	void Awake () 
	{
		levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
		mainCameraTransform = GameObject.FindGameObjectWithTag("MainCamera").transform;
		_transform = transform;
		_meshRenderer = GetComponent<MeshRenderer>();
		_boxCollider = GetComponent<BoxCollider>();
		_meshRenderer.material.color = whiteColor;

		if(objectToShowAfterButtonPressed)
		{
			// The follow-up object starts hidden and appears only once the button is pressed.
			objectToShowAfterButtonPressed.SetActive(false);
		}
	}
	
	void LateUpdate () 
	{
		// LateUpdate runs after the camera has moved this frame, so the marker faces the final
		// camera position.
		_transform.LookAt(new Vector3(mainCameraTransform.position.x, mainCameraTransform.position.y, mainCameraTransform.position.z), Vector3.up);
	}

	public void InteractButtonPressed()
	{
		levelLogicManager.PartialObjectiveReached();
		if(objectToShowAfterButtonPressed)
		{
			// Unparenting comes before the Destroy below, so the revealed object is not destroyed
			// together with this marker.
			objectToShowAfterButtonPressed.transform.parent = null;
			objectToShowAfterButtonPressed.SetActive(true);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// A hack zone's control ("TouchControl_HackZone") reaches its objective as the interaction
	/// button does.
	/// </summary>
	public void HackZoneButtonPressed()
	{
		InteractButtonPressed();
	}

	/// <summary>
	/// Open-world objective touched from near enough: it is picked and counts as reached.
	/// </summary>
	public void OW_PickObjective()
	{
		levelLogicManager.OpenWorldObjectPicked();
		InteractButtonPressed();
	}

	/// <summary>
	/// Touched from too far: the marker turns red.
	/// </summary>
	public void OW_PickObjective_TooFar()
	{
		_meshRenderer.material.color = redColor;
	}
}
