/*
 * Reports to the scene's GenerateMadnessHouse component which room this object is standing over.
 * EnableCheckOfRooms starts a coroutine that casts a ray downward every 0.1 seconds, reads the
 * room number from the name of the hit object's root, and calls PlayerIsInThisRoom only when that
 * number changes.
 */
using UnityEngine;
using System.Collections;

public class CheckRoomsCollision : MonoBehaviour {

	private GenerateMadnessHouse generateMadnessHouse;
	public bool checkInWichRoom;
	
	private Transform _transform;
	public int actualRoom;
	public int previousRoom;
	
	//FOLLOWING OBJECT VARIABLES
	private GameObject followingOject;
	private bool followerManagerEnabled;
	
	// Use this for initialization
	void Start () {
		generateMadnessHouse = GameObject.Find("MadnessEffectManager").GetComponent<GenerateMadnessHouse>();
		_transform = transform;
	}
	
	public void EnableCheckOfRooms(){
		checkInWichRoom = true;
		StartCoroutine(CheckRoom());
	}
	
	public void DisableCheckOfRooms(){
		checkInWichRoom = false;
		// A check waiting out its 0.1 seconds would otherwise report one more room.
		StopAllCoroutines();
		// Resetting to -1 makes the first check after the next enable report the room, even if it
		// is the one reported last.
		previousRoom = -1;
	}
	
	IEnumerator CheckRoom(){
		generateMadnessHouse = GameObject.Find("MadnessEffectManager").GetComponent<GenerateMadnessHouse>();
		while(checkInWichRoom){
			yield return new WaitForSeconds(0.1f);
			
			RaycastHit hit;
			if (Physics.Raycast(_transform.position + Vector3.up, -Vector3.up, out hit, 3.0f)){
				// A root name that is not an integer sets actualRoom to 0.
				int.TryParse(hit.transform.root.name, out actualRoom);
				if(previousRoom != actualRoom){
					previousRoom = actualRoom;
					generateMadnessHouse.PlayerIsInThisRoom(actualRoom);
				}
			}
		}
	}
	
	IEnumerator FollowerManagerUpdate(GameObject _follower){
		while(followerManagerEnabled){
			yield return new WaitForSeconds(10.0f);
		}
	}
}
