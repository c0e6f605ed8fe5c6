using UnityEngine;

/// <summary>
/// Touch control of an open-world distraction (explosive barrel, speaker): it stays above its
/// object and hands that object to OW_InventorySystem when touched.
/// </summary>
public class OW_TouchControl_Positioner : MonoBehaviour
{
	public GameObject ow_DistractionManager;
	public Vector3 offset = new Vector3(0, 2, 0);

	void LateUpdate()
	{
		if (ow_DistractionManager)
			transform.position = ow_DistractionManager.transform.position + offset;
	}

	public GameObject GetOW_DistractionManager()
	{
		return ow_DistractionManager;
	}

	/// <summary>
	/// Sent by TouchLogic once the touched object is equipped in OW_InventorySystem: the object
	/// and its touch control leave the level.
	/// </summary>
	void PickThisObject()
	{
		Destroy(ow_DistractionManager);
		Destroy(gameObject);
	}
}
