/*
 * Holds a Transform target that other code assigns through SetTarget.
 */
using UnityEngine;

public class FightWeapon_LoockAt : MonoBehaviour
{
	Transform target;

	void Update()
	{
		if (target != null)
		{
		}
	}
	
	public void SetTarget(Transform _target)
	{
		target = _target;
	}
	
}
