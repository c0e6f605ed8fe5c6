using UnityEngine;

/// <summary>
/// Open-world inventory of the touch-controlled player ("Daniel_Rigged_TouchControlled"): one
/// object in the hand at a time (0 = nothing). A brick or a bottle is thrown at a touched point
/// and its noise distracts the guards; the detonator blows up a touched explosive barrel; the
/// walkie-talkie makes a touched speaker play its noise.
/// </summary>
public class OW_InventorySystem : MonoBehaviour
{
	public int brick_ID = 1;
	public int bottle_ID = 2;
	public int dinamite_ID = 3;
	public int walkieTolkie_ID = 4;

	public GameObject brickObject;
	public GameObject bottleObject;
	public Transform throwPoint;
	public float throwAngle = 45;
	public float throwStunTime = 15;
	public float throwNoiseRange = 5;
	public float explosionRange = 5;
	public float speakerDistractionDistance = 15;

	private int equippedID;
	private ActiveEnemyManager activeEnemyManager;
	private UsefullResources usefullResources;

	void Start()
	{
		activeEnemyManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ActiveEnemyManager>();
		usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
	}

	public void OW_SetEquippedObject(int _objectID)
	{
		equippedID = _objectID;
	}

	public int GetEquippedID()
	{
		return equippedID;
	}

	/// <summary>
	/// The brick or bottle in the hand flies to _point; it is used up.
	/// </summary>
	public void ThrowDistraction(Vector3 _point)
	{
		GameObject source = equippedID == brick_ID ? brickObject : bottleObject;
		GameObject objectToThrow = Instantiate(source, throwPoint.position, throwPoint.rotation) as GameObject;
		objectToThrow.GetComponent<ThrowedMeleeDistractionCollisions>().SetThrowedWeaponParameters(false, throwStunTime, throwNoiseRange);
		objectToThrow.GetComponent<Rigidbody>().velocity = BallisticVel(_point, throwAngle);
		equippedID = 0;
	}

	public void ExplosiveBarrelTouched(GameObject _barrel)
	{
		if (equippedID != dinamite_ID)
			return;

		Vector3 position = _barrel.transform.position;
		AudioSource.PlayClipAtPoint(usefullResources.distractionExplosionAudio, position);
		Instantiate(usefullResources.explosion_01_Little, position, Quaternion.identity);
		Instantiate(usefullResources.OW_BarrelFire, position, Quaternion.identity);
		activeEnemyManager.KillGuardInRange_TeddyBear(position, explosionRange);
		Destroy(_barrel);
		equippedID = 0;
	}

	public void SpeakerTouched(GameObject _speaker)
	{
		if (equippedID != walkieTolkie_ID)
			return;

		_speaker.GetComponent<AudioSource>().Play();
		activeEnemyManager.ManageEnemiesThatCanBeDistractedInThisPointOnly(_speaker.transform.position, speakerDistractionDistance, true);
	}

	/// <summary>
	/// Launch velocity for a projectile fired at _angle degrees to land at _targetPos.
	/// </summary>
	Vector3 BallisticVel(Vector3 _targetPos, float _angle)
	{
		Vector3 dir = _targetPos - throwPoint.position;
		float h = dir.y;
		dir.y = 0;
		float dist = dir.magnitude;
		float a = _angle * Mathf.Deg2Rad;
		dir.y = dist * Mathf.Tan(a);
		dist += h / Mathf.Tan(a);
		float vel = Mathf.Sqrt(dist * Physics.gravity.magnitude / Mathf.Sin(2 * a));
		return vel * dir.normalized;
	}
}
