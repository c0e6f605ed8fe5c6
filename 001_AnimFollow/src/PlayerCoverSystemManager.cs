/*
 * Each frame, casts a one-unit ray forward from one unit above the transform. On hitting a
 * collider named "WallCollider" or "Collider", it turns the object to align with the hit normal.
 * After that, covered stays true, and nothing here resets it.
 */
using UnityEngine;

public class PlayerCoverSystemManager : MonoBehaviour {
	
	private RaycastHit hit;
	public bool covered = false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		Debug.DrawRay(transform.position + Vector3.up, forward, Color.green);
		
		if(Physics.Raycast(transform.position + Vector3.up, forward, out hit, 1f))
		{
			if(hit.collider.name == "WallCollider")
			{
				if(!covered)
				{
					print("NOW YOU CAN COVER!");
					
					Quaternion q = Quaternion.FromToRotation(Vector3.forward, hit.normal);
					transform.localRotation = new Quaternion(q.x, q.y, -q.z, q.w);
					
					covered = true;
				}
			}
			else if(hit.collider.name == "Collider")
			{
				if(!covered)
				{
					print("NOW YOU CAN COVER!");
					
					Quaternion q = Quaternion.FromToRotation(Vector3.forward, hit.normal);
					// This quaternion is the negation of the one in the WallCollider branch, and q
					// and -q describe the same rotation.
					transform.localRotation = new Quaternion(-q.x, -q.y, q.z, -q.w);
					
					covered = true;
				}
			}
		}
	}
}
