/*
 * Drives one shootable ambient object. A gun hit is forwarded to WorldInteractionCotroller, which
 * calls back ActivateEffectRight, ActivateEffectWrong or ActivateDeadZone. The first right or
 * wrong call sets wasUsed and restores the rim flasher's shader, and later ones are ignored.
 * Falling objects react through physics; other kinds play a sound and show a child effect after a
 * short delay. A dead zone spawns an enemy collector that kills the enemies it gathers.
 */
using UnityEngine;
using System.Collections;

public class WorldInteractionObjectManager : MonoBehaviour 
{

	public int sequence;
	public int sequencePositionNumber;
	public AmbientInteractionKind interactionKind;
	
	public GameObject destructableObject;

	private GameObject rightInteractionEffects;
	private GameObject wrongInteractionEffects;
	/// <summary>
	/// Empty after Start, which keeps only the child's position; ActivateDeadZone later stores the
	/// spawned enemy collector here.
	/// </summary>
	private GameObject deadZone;

	public bool hasEffectsIfRightSequence = false;

	/// <summary>
	/// Delay before the sound and visuals start, so repeat hits during it find wasUsed already set
	/// and do nothing.
	/// </summary>
	private float waitTimeForEffects = 0.1f;

	private Vector3 deadZonePosition = Vector3.zero;

	private float timeToShowEffects = 3.0f;

	/// <summary>
	/// Set by the first right or wrong effect; SniperAmbientOutlinedObjects also reads it to stop
	/// its flashing and restore the shader.
	/// </summary>
	public bool wasUsed = false;

	private WorldInteractionCotroller worldInteractionCotroller;

	private Transform _transform;

	private EnemyOrdeSpawner enemyOrdeSpawner;

	private SniperAmbientRimFlasher sniperAmbientRimFlasher;

	private GameObject electrickShockEffect;

	/// <summary>
	/// Filled only for falling objects without a Rigidbody; otherwise both arrays stay empty and
	/// the hit loops do nothing.
	/// </summary>
	Rigidbody[] rigidBodyList = new Rigidbody[0];
	FallingObjectKillController[] fallingObjectList = new FallingObjectKillController[0];
	private float fallingObjectForce = 100000f;

	// Use this for initialization
	void Start () 
	{	 
		_transform = transform;

		if(interactionKind != AmbientInteractionKind.fallingObject)
		{
			// Non-falling kinds need children named EffectRight, EffectWrong and DeadZone; all
			// three start hidden.
			rightInteractionEffects = _transform.SearchInChildren("EffectRight").gameObject;
			wrongInteractionEffects = _transform.SearchInChildren("EffectWrong").gameObject;
			deadZone = _transform.SearchInChildren("DeadZone").gameObject;
			
			rightInteractionEffects.SetActive(false);
			wrongInteractionEffects.SetActive(false);
			deadZone.SetActive(false);
			
			deadZonePosition = deadZone.transform.position;
			deadZone = null;

			if(interactionKind == AmbientInteractionKind.electricSparks)
			{
				electrickShockEffect = Resources.Load("Effects/ElectrickShock") as GameObject;
			}
		}
		
		else 
		{
			// A single Rigidbody object is kept asleep until hit. Without one, the pieces under
			// the Rocks child are gathered instead, to be pushed apart on the hit.
			if(destructableObject!=null)
			{
				if(destructableObject.GetComponent<Rigidbody>() != null)
				{
					destructableObject.GetComponent<Rigidbody>().Sleep();
				}

				else 
				{
						rigidBodyList = transform.SearchInChildren("Rocks").GetComponentsInChildren<Rigidbody>();
						fallingObjectList = transform.SearchInChildren("Rocks").GetComponentsInChildren<FallingObjectKillController>();
				}
			}
		}

		// These lookups need a GameController-tagged object with WorldInteractionCotroller and an
		// object named OrdeEnemySpawner.
		worldInteractionCotroller = GameObject.FindGameObjectWithTag("GameController").GetComponent<WorldInteractionCotroller>();
		enemyOrdeSpawner = GameObject.Find("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner>();
		sniperAmbientRimFlasher = GetComponentInChildren<SniperAmbientRimFlasher>();
	}

	public void HittedByGun(RaycastHit _hitInfo)
	{
		worldInteractionCotroller.AmbientInteractionHappened(this,_hitInfo);
	}

	public void ActivateEffectRight()
	{
		if(!wasUsed)
		{
			wasUsed = true;

			if(sniperAmbientRimFlasher)
				sniperAmbientRimFlasher.SetNotUsableObjectShader();

			// Right and wrong hits on a falling object behave the same; only the other kinds
			// branch to different effects.
			if(interactionKind == AmbientInteractionKind.fallingObject)
			{
				if(destructableObject)
				{

					if(destructableObject.GetComponent<Rigidbody>() != null)
					{
						destructableObject.GetComponent<Rigidbody>().WakeUp();
						destructableObject.GetComponent<FallingObjectKillController>().StartCheckForDisable();
						
					}

					else 
					{
						Destroy(destructableObject);

						if(rigidBodyList.Length > 0)
						{
							for(int i=0; i<rigidBodyList.Length; i++)
							{
								// Each piece gets a random push: x and z within ±200000, y from
								// -330000 to 150000, so the bias is downward.
								rigidBodyList[i].AddForce(new Vector3(Random.Range(-2 * fallingObjectForce,2 * fallingObjectForce),Random.Range(-3.3f * fallingObjectForce,1.5f * fallingObjectForce),Random.Range(-2 * fallingObjectForce,2 * fallingObjectForce)));
							}
						}

						if(fallingObjectList.Length > 0)
						{
							for(int i=0; i<fallingObjectList.Length; i++)
							{

								fallingObjectList[i].StartCheckForDisable();
							}
						}
						
					}
				}
			}

			else
			{
				StartCoroutine(StartRightEffect());
			}
		}
	}

	public void ActivateEffectWrong()
	{
		if(!wasUsed)
		{
			wasUsed = true;

			if(sniperAmbientRimFlasher)
				sniperAmbientRimFlasher.SetNotUsableObjectShader();
			
			if(interactionKind == AmbientInteractionKind.fallingObject)
			{
				if(destructableObject)
				{
					
					if(destructableObject.GetComponent<Rigidbody>() != null)
					{
						destructableObject.GetComponent<Rigidbody>().WakeUp();
						destructableObject.GetComponent<FallingObjectKillController>().StartCheckForDisable();
						
					}
					
					else 
					{
						Destroy(destructableObject);
						
						if(rigidBodyList.Length > 0)
						{
							for(int i=0; i<rigidBodyList.Length; i++)
							{
								rigidBodyList[i].AddForce(new Vector3(Random.Range(-2 * fallingObjectForce,2 * fallingObjectForce),Random.Range(-3.3f * fallingObjectForce,1.5f * fallingObjectForce),Random.Range(-2 * fallingObjectForce,2 * fallingObjectForce)));
							}
						}
						
						if(fallingObjectList.Length > 0)
						{
							for(int i=0; i<fallingObjectList.Length; i++)
							{
								
								fallingObjectList[i].StartCheckForDisable();
							}
						}

						
					}
				}
			}
			
			else
			{
				StartCoroutine(StartWrongEffect());
			}
		}

	}

	/// <summary>
	/// Called by the controller when a sequence completes and by StartRightEffect for fire. The
	/// EnemyCollector prefab appears at the recorded DeadZone position and is parented to this
	/// object.
	/// </summary>
	public void ActivateDeadZone()
	{
		GameObject _enemyCollector = Instantiate(Resources.Load("SniperModeResources/EnemyCollector"),deadZonePosition,Quaternion.identity) as GameObject;
		deadZone = _enemyCollector;

		deadZone.transform.parent = _transform;
		
		StartCoroutine(KillCollectedEnemies());
	}

	IEnumerator StartRightEffect()
	{
		yield return new WaitForSeconds(waitTimeForEffects);

		if(interactionKind == AmbientInteractionKind.electricSparks)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/ElectricSparks") as AudioClip,_transform.position);

		}

		else if(interactionKind == AmbientInteractionKind.fire)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/FireExplosion") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.gasValve)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/GasValveOpened") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.oilBarrel)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/OilBarrelSpill") as AudioClip,_transform.position);
		}

		else if(interactionKind == AmbientInteractionKind.waterTank)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/WaterTankSpill") as AudioClip,_transform.position);
		}

		// Without an EffectRight child, fire also skips its dead zone.
		if(rightInteractionEffects)
		{
			rightInteractionEffects.SetActive(true);

			if(interactionKind == AmbientInteractionKind.electricSparks)
			{
				// Only spark effects are removed; other kinds leave theirs active.
				StartCoroutine(DestroyEffect(rightInteractionEffects));
			}

			else if(interactionKind == AmbientInteractionKind.fire)
			{
				ActivateDeadZone();
			}
		}
	}

	IEnumerator StartWrongEffect()
	{
		yield return new WaitForSeconds(waitTimeForEffects);

		if(interactionKind == AmbientInteractionKind.electricSparks)
		{
			// Sparks and fire have their own failure clips; the other kinds reuse their success
			// clips.
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/ElectricSparks_FAIL") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.fire)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/FireExplosion_FAIL") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.gasValve)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/GasValveOpened") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.oilBarrel)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/OilBarrelSpill") as AudioClip,_transform.position);
		}
		
		else if(interactionKind == AmbientInteractionKind.waterTank)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Audio/AmbientInteraction/WaterTankSpill") as AudioClip,_transform.position);
		}

		if(wrongInteractionEffects)
		{
			wrongInteractionEffects.SetActive(true);
			if(interactionKind == AmbientInteractionKind.electricSparks)
			{
				StartCoroutine(DestroyEffect(wrongInteractionEffects));
			}
		}
	}

	IEnumerator DestroyEffect(GameObject _objectToDestroy)
	{
		yield return new WaitForSeconds(timeToShowEffects);
		// After 3 s the effect is moved to 100000 on each axis, then destroyed 2 s later.
		_objectToDestroy.transform.position = new Vector3(100000.0f,100000.0f,100000.0f);
		yield return new WaitForSeconds(2.0f);
		Destroy(_objectToDestroy);
	}

	IEnumerator KillCollectedEnemies()
	{
		//Pequeño delay para que le de tiempo a los enemigos en colliciona a llamar al metodo explote y estos se guarden en la lista del caza enemigos.
		yield return new WaitForSeconds(0.15f);

		// Reads the latest spawned collector from deadZone, so ActivateDeadZone must have stored
		// it before this runs.
		SniperEnemyCollector enemyCollector = deadZone.GetComponent<SniperEnemyCollector>();
		
		if(enemyCollector.enemiesList.Count > 0)
		{
			for(int i = 0; i < enemyCollector.enemiesList.Count; i++)
			{
				// Every gathered enemy is sent ApplyAllDamegeWithRandomForce. The shock effect is
				// loaded only for electric sparks, so only that kind spawns it on each enemy.
				enemyCollector.enemiesList[i].SendMessage("ApplyAllDamegeWithRandomForce");

				if(electrickShockEffect)
				{
					Instantiate(electrickShockEffect, enemyCollector.enemiesList[i].transform.position, Quaternion.identity);
				}
			}
		}
	}
}
