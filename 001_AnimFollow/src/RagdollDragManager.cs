/*
 * A left click casts a ray from dragCamera through the mouse and adds a DragRigidbody to the
 * collider's object it hits, if the hit has a rigidbody; releasing the button destroys that
 * component.
 */
using UnityEngine;

public class RagdollDragManager : MonoBehaviour
{
	public GameObject draggedObject;
	public Camera dragCamera;
	
	void Update() {
		if (Input.GetMouseButtonDown(0))  {
			Ray ray = dragCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit) && hit.rigidbody != null)
			{
				draggedObject = hit.collider.gameObject;
				// The check stops a repeat click on the same object from adding a second
				// DragRigidbody.
				if(!draggedObject.GetComponent<DragRigidbody>())
				{
					draggedObject.AddComponent<DragRigidbody>();
				}
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			OnMouseUp();
		}
	} // END UPDATE
	
	
	void OnMouseUp()
	{
		if(draggedObject != null && draggedObject.GetComponent<DragRigidbody>())
		{
			Destroy(draggedObject.GetComponent<DragRigidbody>());
		}
	} // END ON MOUSE UP
	
} // END CLASS RAGDOLL DRAG MANAGER
