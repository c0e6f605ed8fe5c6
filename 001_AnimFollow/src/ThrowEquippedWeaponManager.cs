/*
 * Turns the player's throw input into a spawned projectile and spends the thrown item from the
 * inventory. ThrowDistraction and ThrowExplosiveDistraction check the equipped item, start
 * ThrowWithAnim, update durability or counts, and refresh the ammo counter. ThrowWithAnim plays
 * the throw animation and waits throwAnimDelay. It then spawns the prefab that matches the item id
 * and passes it a stun time and a range based on weapon level. Most items fly with a ballistic
 * velocity from BallisticVel; the fire axe runs straight through MoveObjectToDestination. Start
 * finds the scene objects it needs by tag or name, so they must exist before Start runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class ThrowEquippedWeaponManager : MonoBehaviour
{
	private CharacterEquipmentCheck characterEquipmentCheck;
	private MeleeWeaponResistanceSave meleeWeaponResistanceSave;
	private GameObject equipmentPage;
	private Transform _transform;
	private Animator anim;
	private CreateItemManager createItemManager;
	
	private SwipeRotation swipeRotation;

	private GameObject menuEquipmentPage;
	
	/// <summary>
	/// These ids are compared in order in ThrowWithAnim's if-chain, and the first match wins, so
	/// two equal ids would always take the earlier branch.
	/// </summary>
	public int brickID, plankID, pipeID, fireAxeID, explosiveDistractionID;
	public Transform throwPoint;
	public float throwAnimDelay;
	public float throwAngle = 45;// Launching angle
	public GameObject brickObject, electrikTrapObject, teddyBearObject, fireAxeObject, explosiveDistractionObject, throwedFireAxeSource;
	
	/// <summary>
	/// Indexed by createItemManager.weaponLevels[id], so weapon levels must stay within 0 to 3.
	/// </summary>
	public float[] brickRanges = new float[4];
	public float[] plankRanges = new float[4];
	public float[] pipeRanges = new float[4];
	public float[] fireAxeRanges = new float[4];
	public float[] explosionRanges = new float[4];
	
	/// <summary>
	/// How far past the aimed point the fire axe keeps moving.
	/// </summary>
	private float maxLinearDistance = 50;
	private ButtonSelectionManager buttonSelectionManager;
	
	void Start ()
	{
		characterEquipmentCheck = GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent<CharacterEquipmentCheck>();
		meleeWeaponResistanceSave = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<MeleeWeaponResistanceSave>();
		createItemManager = GameObject.FindGameObjectWithTag("CreateItemManager").GetComponent<CreateItemManager>();
		equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		anim = GetComponent<Animator>();
		_transform = transform;
		swipeRotation = GetComponent<SwipeRotation>();
		
		menuEquipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
		buttonSelectionManager = GameObject.Find("SelectWeaponButtonManager").GetComponent<ButtonSelectionManager>();
	}
	
	void ThrowExplosiveDistraction(Vector3 _point)
	{
		if(characterEquipmentCheck.distraction7NumberInInventory > 0)
		{
			StartCoroutine(ThrowWithAnim(_point, explosiveDistractionID));
			menuEquipmentPage.SendMessage("ExplodingDistractionUsed");
			menuEquipmentPage.SendMessage("OneDistractionUsed", 7);
			
			if(characterEquipmentCheck.distraction7NumberInInventory - 1 <= 0) characterEquipmentCheck.distractionIDWeaponEquipped = 0;
				else characterEquipmentCheck.distraction7NumberInInventory -= 1;
			
		}
		
		// The ammo counter is refreshed even when nothing was thrown.
		buttonSelectionManager.UpdateThrowWeaponAmmoCounter();
	}
	
	public void ThrowLinearMovingFireAxe(RaycastHit _hitInfo)
	{
		GameObject fireAxeObject_Clone = (GameObject)Instantiate(fireAxeObject, throwPoint.position, throwPoint.rotation);
		// Spawns the axe at throwPoint and sets it up as a killing weapon; no velocity or
		// destination is set here.
		fireAxeObject_Clone.GetComponent<ThrowedMeleeDistractionCollisions>().SetThrowedWeaponParameters(true, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[fireAxeID], fireAxeRanges[createItemManager.weaponLevels[fireAxeID]], null);
	}
	
	public void ThrowDistraction(Vector3 _point)
	{
		// Nothing is thrown when no melee item is equipped (id 0). Durability drops by one per
		// throw: a resistance of 3 becomes 2, while a resistance of 1 becomes 0 and the item is
		// removed from the equipment page and unequipped.
		if(characterEquipmentCheck.meleeIDWeaponEquipped > 0)
		{
		// The coroutine receives the id now, so clearing the equipped id below does not change
		// what is thrown.
		StartCoroutine(ThrowWithAnim(_point, characterEquipmentCheck.meleeIDWeaponEquipped));

		if(meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] - 1 <= 0)
		{
			
			meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] = 0;
			
			equipmentPage.SendMessageUpwards("RemoveMeleeWeapon");
			equipmentPage.SendMessageUpwards("RemoveItemContentID", characterEquipmentCheck.meleeIDWeaponEquipped);
			
			characterEquipmentCheck.meleeIDWeaponEquipped = 0;
		}
		else
		{
			
			meleeWeaponResistanceSave.meleeWeaponResistance[characterEquipmentCheck.meleeIDWeaponEquipped] -= 1;
			
		}
		}
		
		buttonSelectionManager.UpdateThrowWeaponAmmoCounter();
	}
	
	
	IEnumerator ThrowWithAnim(Vector3 _point, int _equippedObjectID)
	{
		yield return null;
		
		// Ids 4 and 5 use the close-range throw animation; every other id uses the standard one.
		if(_equippedObjectID == 4 || _equippedObjectID == 5)
		{
			anim.SetBool("ThrowMelee_Close", true);
			yield return new WaitForSeconds(throwAnimDelay);
			anim.SetBool("ThrowMelee_Close", false);
		}
		else
		{
			anim.SetBool("ThrowMelee", true);
			yield return new WaitForSeconds(throwAnimDelay);
			anim.SetBool("ThrowMelee", false);
		}
		
		if(_equippedObjectID == brickID)//Brick
		{
			GameObject objectToThrow = (GameObject)Instantiate(brickObject, throwPoint.position, throwPoint.rotation);
			// The brick does not kill; it stuns and uses the range for its current level.
			objectToThrow.GetComponent<ThrowedMeleeDistractionCollisions>().SetThrowedWeaponParameters(false, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[brickID], brickRanges[createItemManager.weaponLevels[brickID]], null);

			objectToThrow.GetComponent<Rigidbody>().velocity = BallisticVel(_point, swipeRotation.cameraAngle);
			objectToThrow.GetComponent<Rigidbody>().AddTorque(10,10,10,ForceMode.Impulse);
		}
		else if(_equippedObjectID == plankID)//Plank
		{
			GameObject objectToThrow = (GameObject)Instantiate(electrikTrapObject, throwPoint.position, throwPoint.rotation);
			objectToThrow.GetComponent<ThrowedTrapManager>().SetThrowedWeaponParameters(true, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[plankID], plankRanges[createItemManager.weaponLevels[plankID]]);

			objectToThrow.GetComponent<Rigidbody>().velocity = BallisticVel(_point, swipeRotation.cameraAngle);
			objectToThrow.GetComponent<Rigidbody>().AddTorque(10,0,0,ForceMode.Impulse);
		}
		else if(_equippedObjectID == pipeID)//Pipe
		{
			GameObject objectToThrow = (GameObject)Instantiate(teddyBearObject, throwPoint.position, Quaternion.identity); 
			objectToThrow.GetComponent<ThrowedTeddyBearManager>().SetThrowedWeaponParameters(true, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[pipeID], pipeRanges[createItemManager.weaponLevels[pipeID]], _point);

			objectToThrow.GetComponent<Rigidbody>().velocity = BallisticVel(_point, swipeRotation.cameraAngle);
			objectToThrow.GetComponent<Rigidbody>().AddTorque(10,0,0,ForceMode.Impulse);
		}
		else if(_equippedObjectID == fireAxeID)//Fireaxe
		{
			GameObject objectToThrow = (GameObject)Instantiate(throwedFireAxeSource, throwPoint.position, Quaternion.identity); 
			MoveObjectToDestination moveObjectToDestination = objectToThrow.GetComponent<MoveObjectToDestination>();
			objectToThrow.GetComponentInChildren<ThrowedLinearMovementCollisionManagement>().SetThrowedWeaponParameters(true, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[fireAxeID], fireAxeRanges[createItemManager.weaponLevels[fireAxeID]]);
			// The end point lies maxLinearDistance beyond the aimed point, on the line from
			// throwPoint: throwPoint (0,1,0) and point (0,1,10) give (0,1,60).
			moveObjectToDestination.Initialize(_point + (_point - throwPoint.position).normalized * maxLinearDistance, swipeRotation.yaw);
		}
		else if(_equippedObjectID == explosiveDistractionID)//Explosive distraction
		{
			GameObject objectToThrow = (GameObject)Instantiate(explosiveDistractionObject, throwPoint.position, throwPoint.rotation);
			objectToThrow.GetComponent<ThrowedMeleeDistractionCollisions>().SetThrowedWeaponParameters(false, meleeWeaponResistanceSave.meleeWeaponStunTimeFloat[brickID], explosionRanges[createItemManager.weaponLevels[explosiveDistractionID]], null);

			objectToThrow.GetComponent<Rigidbody>().velocity = BallisticVel(_point, swipeRotation.cameraAngle);
			objectToThrow.GetComponent<Rigidbody>().AddTorque(10,10,10,ForceMode.Impulse);
		}
	}
	
	 /// <summary>
	 /// Returns a launch velocity at _angle degrees that lands on _targetPos under Physics.gravity,
	 /// using range = v² sin(2a) / g. The horizontal distance is lengthened by h / tan(a) to
	 /// account for the height difference. Example: at 45°, 10 units away, same height, with g =
	 /// 9.81, v = sqrt(10 × 9.81 / 1) ≈ 9.9 along a 45° direction.
	 /// </summary>
	 Vector3 BallisticVel(Vector3 _targetPos, float _angle)
	{
		Vector3 dir = _targetPos - throwPoint.position; // get target direction
		float h = dir.y;  // get height difference
		dir.y = 0;  // retain only the horizontal direction
		float dist = dir.magnitude ;  // get horizontal distance
		float a = _angle * Mathf.Deg2Rad;  // convert angle to radians
		dir.y = dist * Mathf.Tan( a ); // set dir to the elevation angle
		dist += h / Mathf.Tan( a );  // correct for small height differences
		
		// calculate the velocity magnitude
		float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2*a));
		// A target far enough below, such as 12 units down and 10 away at 45°, makes dist negative
		// (10 − 12 = −2) and the root NaN; a speed of 3 is used then.
		if (float.IsNaN(vel)) 
		{
			vel = 3;
		}
		return vel* dir.normalized;
		
		
	}
	
	 /// <summary>
	 /// Uses the same direction as BallisticVel, but the speed is fixed at 5.
	 /// </summary>
	 Vector3 DropWithBallisticVel(Vector3 _targetPos, float _angle)
	{
		Vector3 dir = _targetPos - throwPoint.position; // get target direction
		float h = dir.y;  // get height difference
		dir.y = 0;  // retain only the horizontal direction
		float dist = dir.magnitude ;  // get horizontal distance
		float a = _angle * Mathf.Deg2Rad;  // convert angle to radians
		dir.y = dist * Mathf.Tan( a ); // set dir to the elevation angle
		dist += h / Mathf.Tan( a );  // correct for small height differences
		
		float vel = 5;
		return vel* dir.normalized;
		
		
	}
	
	void ThrowObjectWithLinearDirection(int _weaponID, Vector3 _destinationPoint)
	{
		// Only id 6 spawns anything; any other id does nothing.
		switch(_weaponID)
		{
			case 6:
				GameObject objectToThrow = (GameObject)Instantiate(throwedFireAxeSource, throwPoint.position, Quaternion.identity); 
				objectToThrow.GetComponent<MoveObjectToDestination>().Initialize(_destinationPoint, swipeRotation.yaw);
			break;
		}
	}
	
	void PlayAudioClip(AudioClip _clip)
	{
		// PlayClipAtPoint plays through a temporary one-shot source at the player's position.
		AudioSource.PlayClipAtPoint(_clip, _transform.position);
	}
}
