/*
 * Spawns blood particle and blood drop prefabs. AddBloodParticle picks a spawn height above the
 * given position from the player's locomotion mode and records the spawned particle in
 * bloodParticle_List. AddBloodDrop reuses whichever height was last chosen, so it spawns at the
 * position itself until AddBloodParticle has run once. The RaycastHit methods spawn both prefabs
 * at the hit point, rotated so their up axis follows the surface normal.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodManager : MonoBehaviour {
	public GameObject bloodParticle;
	public GameObject bloodDrop_GO;
	public List<GameObject> bloodParticle_List = new List<GameObject>();
	public List<GameObject> bloodDrop_GO_List = new List<GameObject>();
	
	public int maxBloodDrop = 0;
	public int maxBloodParticle = 0;
	
	Animator playerAnimator;
	
	float particleSpawnHeight;
	public float particleSpawnHeightSneak = 0.8f;
	public float particleSpawnHeightWalkRun = 1.7f;
	
	Transform playerTransform;
	
	// Use this for initialization
	void Start () {
		playerTransform = GameObject.FindGameObjectWithTag("Player").transform;
		playerAnimator = GameObject.FindGameObjectWithTag("Player").GetComponent<Animator>();
	}
	
	public void AddBloodParticle(Vector3 _position, Quaternion _rotation){
		// LocomotionModeSelector 1 selects the sneak height (0.8 by default); any other value
		// selects the walk/run height (1.7 by default).
		if(playerAnimator.GetInteger("LocomotionModeSelector") == 1)
			particleSpawnHeight = particleSpawnHeightSneak;
		else
			particleSpawnHeight = particleSpawnHeightWalkRun;
			
		GameObject bloodParticleRef = Instantiate(bloodParticle, _position + (Vector3.up * particleSpawnHeight), _rotation) as GameObject;
		ParticleEmitter ParticleEmitterRef = bloodParticleRef.GetComponent<ParticleEmitter>();
		
		// Only this method records what it spawns; drops and hit spawns are not tracked in either
		// list.
		bloodParticle_List.Add(bloodParticleRef);
	}
	
	public void AddBloodDrop(Vector3 _position, Quaternion _rotation){
		GameObject bloodDrop_GORef = Instantiate(bloodDrop_GO, _position + (Vector3.up * particleSpawnHeight), _rotation) as GameObject;
	}
	
	public void PlayerGunInstantiateBlood(RaycastHit _hit){
		// FromToRotation(up, normal) turns the prefab's up axis out of the surface, e.g. a wall
		// normal of (1,0,0) tips it 90° onto its side.
		GameObject bloodParticleRef = Instantiate(bloodParticle, _hit.point, Quaternion.FromToRotation(Vector3.up, _hit.normal)) as GameObject;
		ParticleEmitter ParticleEmitterRef = bloodParticleRef.GetComponent<ParticleEmitter>();
		
		GameObject bloodDrop_GORef = Instantiate(bloodDrop_GO, _hit.point, Quaternion.FromToRotation(Vector3.up, _hit.normal)) as GameObject;
	}
	
	/// <summary>
	/// Spawns the same particle-and-drop pair as PlayerGunInstantiateBlood.
	/// </summary>
	public void BloodDamage(RaycastHit _hit){
		GameObject bloodParticleRef = Instantiate(bloodParticle, _hit.point, Quaternion.FromToRotation(Vector3.up, _hit.normal)) as GameObject;
		ParticleEmitter ParticleEmitterRef = bloodParticleRef.GetComponent<ParticleEmitter>();
		
		GameObject bloodDrop_GORef = Instantiate(bloodDrop_GO, _hit.point, Quaternion.FromToRotation(Vector3.up, _hit.normal)) as GameObject;
	}
}
