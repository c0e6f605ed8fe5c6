using UnityEngine;

/// <summary>
/// On the level's camera. Each touch that begins casts a ray from this camera through the touch
/// and sends OnTouchBegan3D to the object it hits, so items lying in the level (Item, UO_Item,
/// NUO_Item, NUSO_Item) pick themselves up when tapped.
/// </summary>
public class Touch3DDispatcher : MonoBehaviour
{
	private Camera touchCamera;
	private RaycastHit rayHitInfo;

	void Awake()
	{
		touchCamera = GetComponent<Camera>();
	}

	void Update()
	{
		if (!touchCamera.enabled)
			return;

		for (int i = 0; i < Input.touches.Length; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began && Physics.Raycast(touchCamera.ScreenPointToRay(Input.GetTouch(i).position), out rayHitInfo))
			{
				rayHitInfo.collider.gameObject.SendMessage("OnTouchBegan3D", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
