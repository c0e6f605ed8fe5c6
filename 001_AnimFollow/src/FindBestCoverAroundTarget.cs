/*
 * Orbits this helper around targetTransform, and on each pass casts a ray from the target toward
 * the helper for every destination slot that is not yet available. The first surface hit becomes a
 * cover spot, written into the unavailable slot with the greatest distanceFromMaster. Each pass
 * also frees slots whose point is now farther than maxDistanceForDestinationAvailability from the
 * target. StartCoverFinder resets every slot and launches the coroutine, and StopCoverFinder ends
 * it and resets them again. GetCoverDestinationTransform hands slots out in list order and clones
 * the first slot once all are handed out. findingCover both prevents a second coroutine and ends
 * the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One cover slot: a transform to move, whether it currently holds a found spot, and a distance
/// used to choose which free slot is overwritten.
/// </summary>
[System.Serializable]
public class GuardSlaveDestinationPoint
{
	public Transform coverPoint;
	public bool availableDestination;
	public float distanceFromMaster = 100.0f;

	public GuardSlaveDestinationPoint()
	{

	}
}

public class FindBestCoverAroundTarget : MonoBehaviour
{
	public Transform targetTransform;
	public List<GuardSlaveDestinationPoint> guardSlaveDestinationPointList = new List<GuardSlaveDestinationPoint>();
	public GameObject guardDefendantDestinationPoint;
	public float orbitDistance = 13.0f;
	public float maxDistanceForDestinationAvailability = 10.0f;
	private bool findNextCover = true;
	public LayerMask layerMaskInspector;
	private Transform _transform;
	public float orbitDegreesPerSec = 360.0f;
	public float waitTimeForCoverValidation ;
	public float offsetY = -1.0f;
	private bool findingCover;
	public bool TEST_Start;
	public bool TEST_SwitchTransform;
	public bool TEST_Stop;
	public Transform switchTransform;
	/// <summary>
	/// Marker written into every freed or reset slot's distanceFromMaster.
	/// </summary>
	private float resetDistanceValue = 100.0f;
	/// <summary>
	/// Count of slots not yet handed out by GetCoverDestinationTransform, which counts it down.
	/// </summary>
	public int availableDestinationPoint = 0;

	void Start ()
	{
		_transform = transform;
		availableDestinationPoint = guardSlaveDestinationPointList.Count;
	}

	void LateUpdate()
	{
		if(TEST_Start)
		{
			TEST_Start = false;
			if(!findingCover)
			{
				StartCoverFinder();
			}
		}

		if(TEST_SwitchTransform)
		{
			TEST_SwitchTransform = false;
			StartCoverFinder(switchTransform);
		}

		if(TEST_Stop)
		{
			TEST_Stop = false;
			StopCoverFinder();
		}
	}

	IEnumerator FindCoverFromTarget()
	{
		while(findingCover)
		{
			_transform.position = targetTransform.position + (_transform.position - targetTransform.position).normalized * orbitDistance;
			_transform.position = new Vector3(_transform.position.x, targetTransform.position.y + offsetY, _transform.position.z);
			// The step uses the frame time of the resuming frame, not the wait length, so the
			// angle per pass varies, e.g. 360 deg/s * 1/60 s = 6 degrees.
			_transform.RotateAround(targetTransform.position, Vector3.up, orbitDegreesPerSec * Time.deltaTime);
			//при каждом обороте проверяется не стала ли точки недоступными изза слишком большого расстояния до мастера
			CheckDestinationPointAvailability();
			// waitTimeForCoverValidation has no initializer, so it is 0 unless set in the
			// inspector.
			yield return new WaitForSeconds(waitTimeForCoverValidation);
			//проверяется все точки укрытия, и если нет доступных ищем для них точку укрытия
			for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
			{
				if(!guardSlaveDestinationPointList[i].availableDestination)
				{
					// The ray runs outward from the target, so the hit face looks back toward the
					// target and its normal points to the target's side.
					Vector3 direction = _transform.position - targetTransform.position;

					RaycastHit hit;
					// Every unavailable slot in one pass casts the same ray, but findNextCover
					// lets only the first one add a point. It turns true again only when a ray
					// hits nothing or a near-duplicate is rejected.
					if (Physics.Raycast(targetTransform.position, direction.normalized, out hit, orbitDistance, layerMaskInspector))
					{
						if(findNextCover)
						{
							findNextCover = false;
							AddCoverPoint(hit);
						}
					}
					else
					{
						findNextCover = true;
					}	
				}
			}
		}
	}

	void AddCoverPoint(RaycastHit _hit)
	{
		bool shouldSpawn = false;
		//проверка не существует ли точка с близкими координатами уже
		for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
		{
			// The duplicate test also covers unavailable slots, whose transforms sit at their
			// reset local origin.
			float distance = Vector3.Distance(guardSlaveDestinationPointList[i].coverPoint.position, _hit.point);
			if(distance < 2.0f)
			{
				findNextCover = true;
				shouldSpawn = true;
				return;
			}
		}

		if(!shouldSpawn)
		{
			int indexToModify = -1;
			float actualGreatherDistance = -1.0f;

			//поиск наиболее удаленного расстояния от мастера из недоступных точек
			for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
			{
				// All freed slots hold 100, and the comparison is strict, so ties go to the lowest
				// index. With slots 0–2 all free at 100, slot 0 is chosen.
				if(guardSlaveDestinationPointList[i].distanceFromMaster > actualGreatherDistance && !guardSlaveDestinationPointList[i].availableDestination)
				{
					actualGreatherDistance = guardSlaveDestinationPointList[i].distanceFromMaster;
					indexToModify = i;
				}
			}

			guardSlaveDestinationPointList[indexToModify].coverPoint.position = _hit.point;
			// LookAt(point + normal) makes forward equal the surface normal, so adding forward
			// shifts the point one unit off the surface toward the target.
			guardSlaveDestinationPointList[indexToModify].coverPoint.LookAt(_hit.point + _hit.normal);
			guardSlaveDestinationPointList[indexToModify].coverPoint.localPosition += guardSlaveDestinationPointList[indexToModify].coverPoint.forward;
			guardSlaveDestinationPointList[indexToModify].availableDestination = true;
			guardSlaveDestinationPointList[indexToModify].distanceFromMaster = Vector3.Distance(guardSlaveDestinationPointList[indexToModify].coverPoint.position, targetTransform.position);
		}
	}

	/// <summary>
	/// Frees every available slot whose point is farther from the target than the limit. With a
	/// limit of 10, a point at 12 is freed and its distance reset to 100 so it can be chosen again.
	/// </summary>
	void CheckDestinationPointAvailability()
	{
		for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
		{
			if(guardSlaveDestinationPointList[i].availableDestination 
				&& Vector3.Distance (guardSlaveDestinationPointList[i].coverPoint.position, targetTransform.position) > maxDistanceForDestinationAvailability)
			{
				guardSlaveDestinationPointList[i].availableDestination = false;
				guardSlaveDestinationPointList[i].distanceFromMaster = resetDistanceValue;
			}
		}
	}

	/// <summary>
	/// Slots are reset even while the coroutine runs. A new target replaces targetTransform, which
	/// the running loop reads each pass. A coroutine starts only if a target exists and none is
	/// running.
	/// </summary>
	public void StartCoverFinder(Transform _target = null)
	{
		availableDestinationPoint = guardSlaveDestinationPointList.Count;
		for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
		{
			// Zero local position returns each slot to its parent's origin.
			guardSlaveDestinationPointList[i].coverPoint.localPosition = Vector3.zero;
			guardSlaveDestinationPointList[i].coverPoint.localRotation = Quaternion.identity;
			guardSlaveDestinationPointList[i].availableDestination = false;
			guardSlaveDestinationPointList[i].distanceFromMaster = resetDistanceValue;
		}

		if(_target)
		{
			targetTransform = _target;
		}

		if(targetTransform && !findingCover)
		{
			findingCover = true;
			StartCoroutine(FindCoverFromTarget());
		}
	}

	/// <summary>
	/// Does nothing unless running; StopAllCoroutines halts every coroutine on this component.
	/// </summary>
	public void StopCoverFinder()
	{
		if(findingCover)
		{
			findingCover = false;
			StopAllCoroutines();
			availableDestinationPoint = guardSlaveDestinationPointList.Count;
			for(int i = 0; i < guardSlaveDestinationPointList.Count; i++)
			{
				guardSlaveDestinationPointList[i].coverPoint.localPosition = Vector3.zero;
				guardSlaveDestinationPointList[i].coverPoint.localRotation = Quaternion.identity;
				guardSlaveDestinationPointList[i].availableDestination = false;
				guardSlaveDestinationPointList[i].distanceFromMaster = resetDistanceValue;
			}
		}
	}

	/// <summary>
	/// After the decrement, index = Count - (remaining + 1). With 4 slots, successive calls return
	/// 0, 1, 2, 3.
	/// </summary>
	public Transform GetCoverDestinationTransform()
	{
		if(availableDestinationPoint > 0)
		{
			availableDestinationPoint--;
			return guardSlaveDestinationPointList[guardSlaveDestinationPointList.Count - (availableDestinationPoint + 1)].coverPoint;
		}
		else
		{
			GuardSlaveDestinationPoint newDestination = new GuardSlaveDestinationPoint();
			// Once the counter is 0, it stays 0, so each later call clones slot 0 under the same
			// parent, resets the clone and appends it as a new unavailable slot for the loop to
			// fill. This requires at least one slot in the list.
			GameObject destinationWaip = Instantiate(guardSlaveDestinationPointList[0].coverPoint.gameObject, 
				                                      guardSlaveDestinationPointList[0].coverPoint.position, 
				                                      guardSlaveDestinationPointList[0].coverPoint.rotation) as GameObject;
			newDestination.coverPoint = destinationWaip.transform;
			newDestination.coverPoint.parent = guardSlaveDestinationPointList[0].coverPoint.parent;
			newDestination.coverPoint.name += "_ADDICTIONAL";
			newDestination.coverPoint.localPosition = Vector3.zero;
			newDestination.coverPoint.localRotation = Quaternion.identity;
			newDestination.availableDestination = false;
			newDestination.distanceFromMaster = resetDistanceValue;
			guardSlaveDestinationPointList.Add(newDestination);
			return guardSlaveDestinationPointList[guardSlaveDestinationPointList.Count - 1].coverPoint;
		}

	}
}
