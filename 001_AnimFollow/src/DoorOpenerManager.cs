/*
 * Swings a door toward an open or closed angle every frame, toggling on player trigger entry and
 * exit. A generator marker touching the trigger decides whether the door is locked. The house
 * generator flags a generator once a room is attached there, so the lock state follows whether
 * that point received a room.
 */
using UnityEngine;

public class DoorOpenerManager : MonoBehaviour {
	public Transform door;
	public AudioClip[] openDoorClip = new AudioClip[2];
	public float smooth = 2.0f;
	public float DoorOpenAngle = 90.0f;        
	public bool doorLocked = true;
	private bool open;
	private bool enter;
	private bool generatorCubeSetted;
	private MadnessGeneratorProperty madnessGeneratorProperty;
	private Vector3 defaultRot;
	private Vector3 openRot;

	// Use this for initialization
	void Start () {
		defaultRot = door.localEulerAngles;
		// The open pose adds DoorOpenAngle around local Y; for example, a closed yaw of 180 with
		// an angle of 90 gives 270.
		openRot = new Vector3(defaultRot.x, defaultRot.y+DoorOpenAngle, defaultRot.z);
	}
	
	// Update is called once per frame
	void Update () {
		if(open)
        {
            // Comparing Quaternion values is approximate, so the Slerp stops once it is close enough;
            // slerping rotations takes the short path even when an angle wraps past 360.
            if(door.localRotation != Quaternion.Euler(openRot))
            {
                // Each frame covers a Time.deltaTime * smooth share of the remaining angle, so the
                // swing eases out; smooth 2 at 60 fps moves about 3% per frame.
                door.localRotation = Quaternion.Slerp(door.localRotation, Quaternion.Euler(openRot), Time.deltaTime * smooth);
            }
        }
        else
        {
            if(door.localRotation != Quaternion.Euler(defaultRot))
            {
                door.localRotation = Quaternion.Slerp(door.localRotation, Quaternion.Euler(defaultRot), Time.deltaTime * smooth);
            }    
        }
	}

	void OnTriggerEnter(Collider other)
    {
        if(!doorLocked && other.gameObject.name == "Player")
        {
            // Entry and exit both toggle, so a door that starts closed opens on entry and closes
            // again on exit.
            open = !open;
            if(openDoorClip.Length > 0){
				AudioSource.PlayClipAtPoint(openDoorClip[Random.Range(0,openDoorClip.Length)], transform.position);
			}
        }
    }

    void OnTriggerExit(Collider other)
    {
         if(!doorLocked && other.gameObject.name == "Player")
        {
            open = !open;
			if(openDoorClip.Length > 0){
				AudioSource.PlayClipAtPoint(openDoorClip[Random.Range(0,openDoorClip.Length)], transform.position);
			}
        }
    }
	
	void OnTriggerStay(Collider other)
	{
		if(other.gameObject.name == "GeneratorCube")
		{
			// A destroyed component compares equal to null in Unity, so once the previous cube is
			// gone the next cube's component is fetched.
			if(madnessGeneratorProperty == null)
			{
				madnessGeneratorProperty = other.gameObject.GetComponent<MadnessGeneratorProperty>();
			}
			
			if(madnessGeneratorProperty)
			{
				if(madnessGeneratorProperty.hasGeneratedRoom)
				{
					doorLocked = false;
					// The marker is removed in both branches once it has set the lock.
					Destroy(other.gameObject);
				}else{
					doorLocked = true;
					Destroy(other.gameObject);
				}
			}
		}
	}
}
