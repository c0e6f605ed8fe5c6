/*
 * Rotates and rescales a world in the selection menu. LateUpdate turns horizontal swipes that
 * begin on the SwipeDetector_Left collider into a scroll amount. While that amount is beyond 0.5
 * in either direction, it rotates the object around rotateAroundObject about the world y axis. It
 * also scales the object by its offset from distanceScaleLimit.
 */
using UnityEngine;

[System.Serializable]
public class WorldMenuClass {

	public enum WorldsCategory { prison, sewers};
	public WorldsCategory worldCategory;
	public bool isAvailable;
	public bool isSelected;
	public bool isLocked;
	public LevelMenuClass[] levelsList = new LevelMenuClass[12];

}
public class WorldSelection : MonoBehaviour {
	public Transform rotateAroundObject;
	private Vector3 rotationMask = new Vector3(0, 1, 0);
	public float rotationSpeed = 5.0f;
	public GameObject stoppingPlane;
	public Transform distanceScaleLimit;
	public Vector3 distanceForScale;
	private Vector3 startingScale;
	
	public float scrollPosition = 0.0f;
	public float scrollSpeed;
	public float defaultScrollSpeed;
	public float autoselectScrollSpeed;
	public Camera mainCamera;
	
	public bool enableSwipe;
	
	public bool autoSelectMission = true;
	
	public CreateFloatingMissions missions;

	public LevelsSaveState levelsSaveState;

	public int id;

	// Use this for initialization
	void Start () {
		startingScale = transform.localScale;
		mainCamera = GameObject.FindGameObjectWithTag("MainMenuCamera").GetComponent<Camera>();
		missions = GameObject.Find("MissionMenu").GetComponent<CreateFloatingMissions>();
		levelsSaveState = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<LevelsSaveState>();
	}
	
	void LateUpdate () {
	
		
		// Only the first touch is read, and a swipe counts only when it begins on the collider
		// named SwipeDetector_Left.
		if(Input.touches.Length>0){
			Touch touch = Input.touches[0];
			if(touch.phase == TouchPhase.Began){
				RaycastHit hit;
				Ray ray = mainCamera.ScreenPointToRay(touch.position);
				if(Physics.Raycast(ray, out hit, 100.0f)){
					if(hit.collider.name == "SwipeDetector_Left"){
						enableSwipe = true;
					}
				}
			}
			if(touch.phase == TouchPhase.Moved){
				if(enableSwipe){
					scrollPosition += touch.deltaPosition.x;
				}
			}
			if(touch.phase == TouchPhase.Ended){
				if(enableSwipe){
					enableSwipe = false;
				}
			}
		}
	
		//calcolate location for scaling objects
		distanceForScale = transform.position - distanceScaleLimit.position;
		
		// Each axis shrinks by one hundredth of the offset, so a z offset of 20 reduces x and z by
		// 0.2. The y axis starts from startingScale.x.
		transform.localScale = new Vector3(startingScale.x - distanceForScale.z/100.0f, startingScale.x - distanceForScale.y/100.0f, startingScale.z - distanceForScale.z/100.0f);
		
		if(scrollPosition > 0.5f){
			if(rotateAroundObject){
				transform.RotateAround(rotateAroundObject.transform.position, rotationMask, -rotationSpeed * scrollSpeed * Time.deltaTime);
			}
		}
		else if(scrollPosition < -0.5f){
			if(rotateAroundObject){
				transform.RotateAround(rotateAroundObject.transform.position, rotationMask, -rotationSpeed * -scrollSpeed * Time.deltaTime);
			}
		}
		else{
			// Any value within plus or minus 0.5 snaps to zero and stops the rotation.
			scrollPosition = 0.0f;
		}
		
		if(autoSelectMission){
			// While the saved level index for the selected world is nonzero, scrolling is forced
			// on at the autoselect speed. Once it is zero, auto selection ends and the default
			// speed returns.
			if(levelsSaveState.LevelSelectedId[levelsSaveState.WorldSelectedId] != 0){
				scrollPosition = 10.0f;
				scrollSpeed = autoselectScrollSpeed;
			}
			else{
				autoSelectMission = false;
				scrollSpeed = defaultScrollSpeed;
			}
		}
	}
}
