/*
 * Keeps a fixed-size pool of decal instances and recycles them in a ring, moving an existing
 * instance onto each bullet hit instead of creating a new one. ResetDefaultBulletsDecals has to
 * run first to fill the pool. PlaceDefaultBulletDecals then aligns the next pooled transform to
 * the hit surface and stores the hit, so Update can draw its normal as a red debug ray while
 * Enable is set.
 */
using UnityEngine;

[System.Serializable]
public class BulletsDecalsManager : MonoBehaviour
{
	public GameObject 	bulletsDefaultDecalsSource;
	public int 	maxNumberOfBulletsDefaultDecals									= 20;
	public Vector3		defaultPoolPosition;
	public Transform[] 	pool_bulletsDefaultDecals							= new Transform[0];
	private int usedBulletsDefaultDecalsIndex;

	public bool 	Enable								= false;
	public RaycastHit 	hitted;
	
	public void PlaceDefaultBulletDecals(RaycastHit _hit)
	{
		// Wrapping before use makes the oldest decal get reused once every slot is placed; with 20
		// decals, the 21st hit moves decal 0.
		if(usedBulletsDefaultDecalsIndex >= pool_bulletsDefaultDecals.Length)
			usedBulletsDefaultDecalsIndex		= 0;
		
		pool_bulletsDefaultDecals[usedBulletsDefaultDecalsIndex].position = _hit.point;
		//The quaternioin is initially oriented towards UP, meaning that all objects will have an oreintation in which the normal vector is their UP 
		pool_bulletsDefaultDecals[usedBulletsDefaultDecalsIndex].rotation = Quaternion.FromToRotation (Vector3.up, _hit.normal);
		
		usedBulletsDefaultDecalsIndex++;
		
		hitted									= _hit;
	}
	
	public void ResetDefaultBulletsDecals()
	{
		Debug.Log("RESET DECALS");
		//Create the decals
		pool_bulletsDefaultDecals				= new Transform[maxNumberOfBulletsDefaultDecals];
		
		GameObject _instance;
		for (int i = 0 ; i < pool_bulletsDefaultDecals.Length ; i++)
		{
			// Each copy waits at defaultPoolPosition until a hit moves it.
			_instance							= (GameObject)Instantiate(bulletsDefaultDecalsSource, defaultPoolPosition, Quaternion.identity);
			pool_bulletsDefaultDecals[i]		= _instance.transform;
		}
	}
	
	
	public void Update()
	{
		if(Enable == true)
			Debug.DrawRay(hitted.point, hitted.normal, Color.red);
	}
}
