/*
 * Keeps this object on a circle of radius orbitDistance around targetTransform, at the target's
 * height plus offsetY, and can step it around the target. Every waitTimeForCoverValidation seconds
 * it casts a ray toward the target. A hit on the target sets seeTarget. A hit on anything else can
 * turn the hit surface into a spawned cover object, unless one already lies within 2 units.
 * findNextCover lets only one cover be added until the target is seen again or a near-duplicate is
 * rejected. Setting TEST_Start starts the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindBestCoverAroundPlayer : MonoBehaviour
{
	public bool seeTarget;
	public Transform targetTransform;
	public GameObject objectToInstantiateAtPosition;
	public LayerMask layerMaskInspector;
	private Transform _transform;
	public List<GameObject> coverPointList = new List<GameObject>();
	public int maxCoverPoint = 4;
	public float orbitDistance = 10.0f;
	public float orbitDegreesPerSec = 180.0f;
	private float validationTimer = 0.0f;
	public bool findNextCover = true;
	public bool rotate = false;
	public bool TEST_Start;
	public float waitTimeForCoverValidation = 0.2f;
	public float offsetY = -1.0f;
	void Start ()
	{
		_transform = transform;
	}

	void LateUpdate()
	{
		if(TEST_Start)
		{
			TEST_Start = false;
			StartCoroutine(FindCover());
		}
	}

	IEnumerator FindCover()
	{
		while(true)
		{
			// Keeps the current direction from the target but forces the distance to
			// orbitDistance, so whatever moved this object is pulled back onto the circle.
			_transform.position = targetTransform.position + (_transform.position - targetTransform.position).normalized * orbitDistance;
			_transform.position = new Vector3(_transform.position.x, targetTransform.position.y + offsetY, _transform.position.z);
			if(rotate)
			{
				// The step angle is rate times wait, e.g. 180 deg/s * 0.2 s = 36 degrees per pass,
				// so a full orbit takes 10 passes.
				_transform.RotateAround(targetTransform.position, Vector3.up, orbitDegreesPerSec * waitTimeForCoverValidation);
			}
			yield return new WaitForSeconds(waitTimeForCoverValidation);
			Vector3 direction = targetTransform.position - _transform.position;
			float angle = Vector3.Angle(direction, targetTransform.forward);
			RaycastHit hit;
			// Because of offsetY, the target lies slightly beyond orbitDistance, e.g. sqrt(10*10 +
			// 1*1) ≈ 10.05 for the defaults, and the extra 2 units keep it in reach.
			if (Physics.Raycast(_transform.position, direction.normalized, out hit, orbitDistance + 2.0f, layerMaskInspector))
			{
				Debug.Log(gameObject.name + " SEE " + hit.collider.name);
				// Only the collider on the target's own GameObject counts as a sighting; any other
				// collider lands in the cover branch.
				if(hit.collider.gameObject == targetTransform.gameObject)
				{
					seeTarget = true;
					findNextCover = true;
				}
				else
				{
					seeTarget = false;

					// At most one cover is added per blocked streak, and none once maxCoverPoint
					// covers exist.
					if(coverPointList.Count < maxCoverPoint && findNextCover)
					{
						findNextCover = false;
						AddCoverPoint(hit);
						validationTimer = 0.0f;
					}
				}	
			}
		}
	}

	/// <summary>
	/// Rejects a hit within 2 units of an existing cover and reopens the search; otherwise it
	/// spawns the prefab at the hit point, facing into the surface.
	/// </summary>
	void AddCoverPoint(RaycastHit _hit)
	{
		bool shouldSpawn = false;
		for(int i = 0; i < coverPointList.Count; i++)
		{
			float distance = Vector3.Distance(coverPointList[i].transform.position, _hit.point);
			if(distance < 2.0f)
			{
				Debug.Log("YET FOUNDED COVER " + i + " WITH DISTANCE " + distance);
				findNextCover = true;
				shouldSpawn = true;
				return;
			}
		}

		if(!shouldSpawn)
		{
			GameObject newCover = Instantiate(objectToInstantiateAtPosition, _hit.point, Quaternion.identity) as GameObject;
			newCover.transform.LookAt(_hit.point - _hit.normal);
			// Forward equals the negative surface normal after LookAt, so subtracting it moves the
			// cover one unit out from the wall.
			newCover.transform.localPosition -= newCover.transform.forward;
			coverPointList.Add(newCover);
		}
	}

	/// <summary>
	/// Removes only the first matching list entry and leaves the GameObject itself in the scene.
	/// </summary>
	public void RemoveCoverPoint(GameObject _coverPoint)
	{
		for(int i = 0; i < coverPointList.Count; i++)
		{
			if(coverPointList[i] == _coverPoint)
			{
				coverPointList.RemoveAt(i);
				return;
			}
		}
	}
}
