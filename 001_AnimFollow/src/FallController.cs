using UnityEngine;
using System.Collections;


/// <summary>
/// Switches an enemy between animator control and a physics ragdoll, then plays a stand-up
/// animation once it is released.
/// </summary>
public class FallController : MonoBehaviour
{
	// ANIMATOR VARIABLE
	private Animator anim;

	public Transform bodyTransform;
	public LayerMask guardHitLayerMask;
	private DoneEnemyHealth doneEnemyHealth;
	
	public enum RagdollState
	{
		animated,
		ragdolled
	}
	public RagdollState state = RagdollState.animated;

	private Vector3 impact = Vector3.zero;
	private float explosionImpactForce = 5f, explosionUpImpactForce = 4f;
	private float impactEndTime;
	private Rigidbody impactTarget;
	private Rigidbody[] rigidBodies = new Rigidbody[0];

	// NOME ANIMAZIONE ATTUALE IN E' IN ESECUZIONE -> UTILIZZATO PER LE ANIMAZIONI DI ALZATA
	private string actualStandAnimName = string.Empty;

	void Start ()
	{
		anim = GetComponent<Animator>();
		doneEnemyHealth = GetComponent<DoneEnemyHealth>();
		rigidBodies = GetComponentsInChildren<Rigidbody>();
		// Starts animated with the child bodies kinematic and without gravity.
		setKinematic (true);
	}

	void setKinematic (bool _newValue)
	{
		// Start on 1 because we only want the children, not the ragdoll-parent.
		for (int i = 1; i < rigidBodies.Length; i++)
		{
			rigidBodies[i].isKinematic = _newValue;
			rigidBodies[i].useGravity = !_newValue;
		}
	}
	
	public bool ragdolled
	{
		// Any state other than animated reads as ragdolled.
		get { return state != RagdollState.animated; }
		set
		{
			// true = ragdoll -> ATTIVO LE LEGGI FISICHE E DISATTIVO L'ANIMATOR
			if (value)
			{
				if (state == RagdollState.animated)
				{
					// Transition to ragdoll
					setKinematic(false);
					
					// VERIFICA SE E' SOPRA O SOTTO SE E' SOPRA E' STATO COLPITO DALL'ALTO (DALLO SHOTGUN IN ALTO)
					// VERIFICA SE E' SOPRA OPPURE SOTTO
					if (anim.GetBoneTransform(HumanBodyBones.Hips).forward.y > 0.0f)
						anim.SetTrigger("GetUpFromBack_Trigger");
					else
						anim.SetTrigger("GetUpFromBelly_Trigger");
					
					// DISABILITO ANIMATOR
					anim.enabled = false;
					state = RagdollState.ragdolled;
				}
			} // END TRUE = RAGDOLL
			else
			{
				// false = animated -> ANIMATA = DISABILITO LE LEGGI FISICHE E ATTIVO L'ANIMATOR
				if (state == RagdollState.ragdolled)
				{
					setKinematic(true);				
					anim.enabled = true;
					if (anim.GetBoneTransform(HumanBodyBones.Hips).forward.y > 0.0f)
					{
						anim.SetTrigger("GetUpFromBack_Trigger");
						// The name is kept for the CrossFade in StandUpFromRagdoll.
						actualStandAnimName = "StandUpFromBack";
					}
					else
					{
						anim.SetTrigger("GetUpFromBelly_Trigger");
						actualStandAnimName = "StandUpFromBelly";
					}
				}
			}
		}
	} // END PUBLIC RAGDOLLED
	
	
	// METODO PER IMPOSTARE SE ATTIVARE RAGDOLL OPPURE NO, E POI CONTROLLARE SE VUOI FAR RIALZARE IL NEMICO
	public void SetRagdollState (bool _enable)
	{
		// The setter ignores requests that match the current state. The stand-up coroutine still
		// starts on every false.
		ragdolled = _enable;
		// SE E' STATO DISABILITATO IL RAGDOLL -> RIMETTI IN PIEDI IL NEMICO
		if (!_enable)
		{
			StartCoroutine (StandUpFromRagdoll ());
		}
	} // END PUBLIC VOID SET RAGDOLL STATE
	
	
	// METODO PER ATTENDERE E POI RIALZARSI
	private IEnumerator StandUpFromRagdoll ()
	{
		// RILASCIO ANIMAZIONE DI ALZATA SOLO SE E' VIVO
		if (doneEnemyHealth.guardHealthStatus != DoneEnemyHealth.GuardHealthStatus.Dead)
		{
			// Ho impostato che appena viene stordito, lo script GuardBehaviour gli dice di fermarsi
			doneEnemyHealth.SetGuardHealthStatus(DoneEnemyHealth.GuardHealthStatus.BeingStunned);
			// QUESTA VARIABILI RIPORTIAMO IL TUTTO IN ANIMATE
			state = RagdollState.animated;
			anim.CrossFade(actualStandAnimName, 0.5f, 4);
			
			// ASPETTA L'ARRIVO DEI SOLDATI
			yield return new WaitForSeconds(250f / 1000f);
			
			// Together with the previous wait the guard stays stunned for 3.5 s before reset.
			yield return new WaitForSeconds(3250f / 1000f);
			
			doneEnemyHealth.ResetStunnedGuardToNormal();			
		}
	} // END METHOD STANDUPFROMRAGDOLL

	public void EnableExplosionRagdoll (Vector3 _explosionPosition)
	{
		// La forza di spinta , la direzione e il punto di esplosione di questa funzione viene chiamato nel punto gioco
		// E' impostato opportunamente dello script di gioco
		
		// RAY DALLA POSIZIONE DELL'ESPLOSIONE NELLA DIREZIONE DEL BODYTRANSFORM DEL PERSONAGGIO
		Ray ray = new Ray (_explosionPosition, bodyTransform.position - _explosionPosition);
		RaycastHit hit;
		// Only hits within 30 units on the mask ragdoll the enemy; a miss leaves it animated.
		if (Physics.Raycast (ray, out hit, 30f, guardHitLayerMask))
		{
			SetRagdollState (true);
			impactTarget = hit.rigidbody;
			// VERIFICA LA DIREZIONE DELLA SPINTA IN BASE ALLA REAZIONE ALL'ESPLOSIONE RICEVUTA
			impact = ray.direction * explosionImpactForce;
			impact += Vector3.up * explosionUpImpactForce;
			// The force window is 0.25 s.
			impactEndTime = Time.time + (250f/1000f); // VALORE ORIGINALE 250
			StartCoroutine (AddImpactForce (impact));
		} // END RAYCAST DISTANZA DALLA POSIZIONE = 30
	} // END PUBLIC VOID EXPLOSION RAGDOLL
	
	
	// SHOTGUN ATTIVA IL RAGDOLL SE E' LA PRIMA VOLTA
	public void EnableSimpleRagdoll ()
	{
		SetRagdollState (true);
		impactTarget = bodyTransform.GetComponent<Rigidbody>();
		// METTO UN IMPATTO MINIMO VERSO IL BASSO , COSì E' RAGDOLL "PULITO" SENZA INFLUENZE FORZATE
		impact = Vector3.down * 0.5f;
		// The force window is 0.15 s.
		impactEndTime = Time.time + (150f/1000f); // VALORE ORIGINALE 150
		StartCoroutine (AddImpactForce (impact));
	} // END SHOTGUN RAGDOLL ENABLE
	
	
	// ATTIVA L'ANIMAZIONE DI ALZATA
	public void DisableRagdollMode ()
	{
		SetRagdollState (false);
	}
	
	
	// METODO PER GESTIRE IL TEMPO DI IMPATTO
	private IEnumerator AddImpactForce (Vector3 _impact)
	{
		// VelocityChange ignores mass and is added every frame of the window. At 60 fps a 0.25 s
		// window adds about 15 times the impact.
		while (Time.time < impactEndTime)
		{
			yield return null;
			impactTarget.AddForce (_impact, ForceMode.VelocityChange);
		}
	} // END ADD IMPACT FORCE

}
