using UnityEngine;
using System.Collections;

/// <summary>
/// Handles the first impact of a thrown melee item. Depending on its setup it explodes after a
/// delay, kills or stuns the guard it hits, or makes a noise that distracts nearby guards.
/// </summary>
public class ThrowedMeleeDistractionCollisions : MonoBehaviour {

    // This stun time is used to store the value from melee weapons "SphericalKnockOut" or not used if a
    float stunTime = 15;
    float noiseRange = 5;
    /// <summary>
    /// x is the force passed to AddExplosionForce, and y is its upwards modifier.
    /// </summary>
    Vector2 explosionForce = new Vector2(10000,10);

    StealthEnemyCollector stealthEnemyCollector;
    public bool isExplodingDistraction = false;

    /// <summary>
    /// The collider is switched on only after this delay, so the item does not collide with
    /// anything at the moment it is thrown.
    /// </summary>
    public float colliderActivationRetard = 0.1f;
    public float explodingDistractionWaitTime = 5;

    public float destoryObjectWaitTime = 10;

    /// <summary>
    /// Set on the first contact that counts. Later contacts, and later OnCollisionEnter calls, are
    /// ignored, so each item acts only once.
    /// </summary>
    bool hasJustCollided = false;

    SphereCollider sphereCollider;

    bool throwedWeaponKill = false;

    Transform _transform;

    // This Bool is to avoid the bug of e.g., the ball that when collides with a large number of enemies who are close the ball can generate a large number of sounds at the same time,
    // So I've made this bool so that only the first time a ball collides with M objects the sound is played
    public bool audioPlayed = false;

    /// <summary>
    /// A public AudioClip field name on UsefullResources, else a Resources path.
    /// </summary>
    public string hitSomethingAudioEffectName = "Audio/AmbientInteraction/MeleeThrowedHit"; // The name of the sound Hit something

    public int weaponID = 0; // The type of N Prefab 

    // This reference is used to pass the info about the things i hit with the ball or weapon,
    // Since this script is only used with this object i pass info about it back so that the callback method can be executed
    // This is specially oriented to the "HorseShoe" weapon, wich stays motionless after it has happened a collision
    MoveObjectToDestination moveObjectToDestinationReference;

    // Several usefull audio clips
    AudioClip hitEnemyAudioClip;
    AudioClip hitSomethingAudioClip;
    AudioClip explosionAudio;

    UsefullResources usefullResources;

    // VOLUME oriented to weapon sounds, like the bal clank or hitting an enemy
    public float audioVolume = 1;

    // Use this for initialization
    void Start () {

        // Here we set the transform for the sound playing on any case
        _transform = transform;

        // Scheduled before the component lookups, but it only runs after the delay, so the lookups
        // below are done by the time the collider turns on.
        StartCoroutine(ActivateCollisions());

        // We get the components for the scrips used in the class
        stealthEnemyCollector = GetComponentInChildren<StealthEnemyCollector>();
        // SetThrowedWeaponParameters may have set this already and does its own lookup; this
        // assignment finds the same child collider again.
        sphereCollider = GetComponentInChildren<SphereCollider>();

        usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
        hitEnemyAudioClip = usefullResources.enemyHitted;

        // A field of UsefullResources by that name, else a Resources path.
        hitSomethingAudioClip = usefullResources.AudioClipNamed(hitSomethingAudioEffectName);

        // The explosion exists just for the nuclear bomb
        if(isExplodingDistraction)
            explosionAudio = usefullResources.distractionExplosionAudio;
    }
	
	/// <summary>
	/// Contacts are checked in order, and the first one that sets hasJustCollided ends all further
	/// handling. A contact with a "Player" object changes nothing, so a later contact in the same
	/// collision can still trigger.
	/// </summary>
	void OnCollisionEnter(Collision collision)
    {
        if (!hasJustCollided)
        {
            foreach (ContactPoint contact in collision.contacts)
            {
                if (!hasJustCollided)
                {
                    // An exploding item does not care what it hits: any first contact starts the
                    // countdown. Only enemy contacts also play the hit animation.
                    if (isExplodingDistraction)
                    {
                        if (contact.otherCollider.gameObject.CompareTag("Enemy") || contact.otherCollider.gameObject.CompareTag("Enemy_Gun_Collider") || contact.otherCollider.gameObject.CompareTag("Enemy_Gun_Collider_Head"))
                        {
                            // Only a guard with a DoneEnemyHealth parent plays the hit animation.
                            DoneEnemyHealth hitEnemyHealth = contact.otherCollider.gameObject.GetComponentInParent<DoneEnemyHealth>();
                            if (hitEnemyHealth)
                                hitEnemyHealth.PlaySurelyHittedAnimation();
                        }

                        stealthEnemyCollector.ExplosiveDonaldDistractEnemiesAround(noiseRange, true);

                        hasJustCollided = true;

                        if (!audioPlayed)
                        {
                            audioPlayed = true;
                            AudioSource.PlayClipAtPoint(hitSomethingAudioClip, _transform.position, audioVolume);
                        }

                        // The explosion itself happens later, in EnableTimedExplosion. The
                        // collector stays active until then, so its enemy lists keep updating.
                        StartCoroutine(EnableTimedExplosion(explodingDistractionWaitTime));
                    }
                    else
                    {
                        if (contact.otherCollider.gameObject.CompareTag("Enemy") || contact.otherCollider.gameObject.CompareTag("Enemy_Gun_Collider") || contact.otherCollider.gameObject.CompareTag("Enemy_Gun_Collider_Head"))
                        {
                            // The kill path passes the contact to the mover first, so a weapon
                            // that is following a path can react to the hit before damage is
                            // applied.
                            if (throwedWeaponKill)
                            {
                                if (moveObjectToDestinationReference)
                                {
                                    moveObjectToDestinationReference.HittedEnemy(contact);
                                }

                                // A collider tagged as an enemy may belong to either health type,
                                // so DoneEnemyHealth is tried first and ShootingEnemy_Health
                                // second.
                                if (contact.otherCollider.gameObject.GetComponentInParent<DoneEnemyHealth>())
                                {
                                    contact.otherCollider.gameObject.GetComponentInParent<DoneEnemyHealth>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, contact.normal);
                                }
                                else if (contact.otherCollider.gameObject.GetComponentInParent<ShootingEnemy_Health>())
                                {
                                    contact.otherCollider.gameObject.GetComponentInParent<ShootingEnemy_Health>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, contact.normal);
                                }

                                hasJustCollided = true;

                                if (!audioPlayed)
                                {
                                    audioPlayed = true;
                                    AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);
                                }

                                // We manage the enemies that can potentially be distracted
                                stealthEnemyCollector.ManageEnemiesThatCanBeDistracted(contact.point, noiseRange, false);

                                // We disable the collider once we've manage the distraction
                                stealthEnemyCollector.Disable();
                            }
                            else
                            {
                                if (contact.otherCollider.gameObject.GetComponentInParent<DoneEnemyHealth>())
                                {
                                    // Only DoneEnemyHealth guards can be stunned. A
                                    // ShootingEnemy_Health guard in the non-kill path still goes
                                    // through ApplyThrowedWeaponDamage, with throwedWeaponKill
                                    // false.
                                    contact.otherCollider.gameObject.GetComponentInParent<DoneEnemyHealth>().StunThisGuard(stunTime);
                                }
                                else if (contact.otherCollider.gameObject.GetComponentInParent<ShootingEnemy_Health>())
                                {
                                    contact.otherCollider.gameObject.GetComponentInParent<ShootingEnemy_Health>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, contact.normal);
                                }

                                hasJustCollided = true;

                                if (!audioPlayed)
                                {
                                    audioPlayed = true;
                                    AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);
                                }

                                // We manage the enemies that can potentially be distracted
                                stealthEnemyCollector.ManageEnemiesThatCanBeDistracted(contact.point, noiseRange, false);

                                // We disable the collider once we've manage the distraction
                                stealthEnemyCollector.Disable();
                            }
                        }
                        else
                        if (contact.otherCollider.gameObject.CompareTag("ShootingEnemy"))
                        {
                            // Enemies tagged "ShootingEnemy" carry ShootingEnemy_Health on the
                            // collider object itself, not on a parent.
                            if (throwedWeaponKill)
                            {
                                if (moveObjectToDestinationReference)
                                {
                                    moveObjectToDestinationReference.HittedEnemy(contact);
                                }

                                contact.otherCollider.gameObject.GetComponent<ShootingEnemy_Health>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, contact.normal);

                                hasJustCollided = true;

                                if (!audioPlayed)
                                {
                                    audioPlayed = true;
                                    AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);
                                }

                                stealthEnemyCollector.Disable();

                                // For shooting enemies, we get their body stucked in the wall and make it dissapear afters few seconds
                                StartCoroutine(TimedDestroy(destoryObjectWaitTime));
                            }
                            else
                            {
                                contact.otherCollider.gameObject.GetComponent<ShootingEnemy_Health>().ApplyThrowedWeaponDamage(throwedWeaponKill, 1000, contact.normal);

                                hasJustCollided = true;

                                // This path does not check audioPlayed, so it can play even after
                                // another sound has already played.
                                AudioSource.PlayClipAtPoint(hitEnemyAudioClip, _transform.position, audioVolume);

                                stealthEnemyCollector.Disable();
                            }
                        }
                        else 
                        if (!contact.otherCollider.gameObject.CompareTag("Player"))
                        {

                            if (moveObjectToDestinationReference)
                            {
                                moveObjectToDestinationReference.ForcedStopMovingEnablingPhysics();
                            }

                            hasJustCollided = true;

                            if (!audioPlayed)
                            {
                                audioPlayed = true;
                                AudioSource.PlayClipAtPoint(hitSomethingAudioClip, _transform.position, audioVolume);
                            }

                            // We manage the enemies that can potentially be distracted
                            stealthEnemyCollector.ManageEnemiesThatCanBeDistracted(contact.point, noiseRange, true);

                            // We disable the collider once we've manage the distraction
                            stealthEnemyCollector.Disable();

                        }
                    }
                }
            }
        }
    }

    void PlayAudioClip(AudioClip clip)
    {
        AudioSource.PlayClipAtPoint(clip, transform.position);
    }


    IEnumerator ActivateCollisions()
    {
        yield return new WaitForSeconds(colliderActivationRetard);

        GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// _range 0 means "keep the current radius and noise range". Any other value resizes the
    /// trigger sphere and sets noiseRange to the same value.
    /// </summary>
    public void SetThrowedWeaponParameters(bool _killing, float _stunTime, float _range, MoveObjectToDestination _moveObjectToDestinationReference = null)
    {
        throwedWeaponKill = _killing;
        stunTime = _stunTime;
        moveObjectToDestinationReference = _moveObjectToDestinationReference;

        // When the range is 0, means is not set, so we ignore this instruction
        // This happens for each throwed object but the teddy bear, the teddy violently explodes and distracts guards so this function it's ignored
        if(_range != 0)
        {
            // First we set the distraction range for the sphere collider
            sphereCollider = GetComponentInChildren<SphereCollider>();

            sphereCollider.radius = _range;
            noiseRange = _range;
        }
    }

    IEnumerator TimedDestroy(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        Destroy(gameObject);
    }
    // This method is just for the exploding distraction added with the nuclear device
    IEnumerator EnableTimedExplosion(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        PlayAudioClip(explosionAudio);

        // We instantiate a sonsiderably big explosion
        GameObject instantiatedExplosion = Instantiate(usefullResources.explosion_01_Little, _transform.position, Quaternion.identity) as GameObject;
        GameObject instantiatedFire = Instantiate(usefullResources.OW_BarrelFire, _transform.position, Quaternion.identity) as GameObject;

        // The explosion uses the collider's radius for enemy damage but noiseRange for physics.
        // These two match only when a non-zero range was set, or when the defaults happen to
        // agree.
        int efficientCounter = 0;
        while (efficientCounter < stealthEnemyCollector.enemiesList.Count)
        {
            stealthEnemyCollector.enemiesList[efficientCounter].EnemyHittedByDistractionExplosion(_transform.position, sphereCollider.radius);

            efficientCounter++;
        }

        efficientCounter = 0;
        while (efficientCounter < stealthEnemyCollector.shootingEnemiesList.Count)
        {
            stealthEnemyCollector.shootingEnemiesList[efficientCounter].EnemyHittedByDistractionExplosion(_transform.position, sphereCollider.radius);

            efficientCounter++;
        }

        // With the default noiseRange of 5 and explosionForce (10000, 10), bodies within 5 units
        // get a force of 10000 with an upward modifier of 10.
        AddExplodingForceToAroundObjects(_transform.position, noiseRange, explosionForce);

        stealthEnemyCollector.Disable();

        Destroy(gameObject);
    }

    /// <summary>
    /// A zero vector, which is the default argument, falls back to (10, 3). Only colliders that
    /// have a Rigidbody on the same object are pushed.
    /// </summary>
    void AddExplodingForceToAroundObjects(Vector3 _explosionPosition, float _explosionRange, Vector2 _explosionPowerOnAxis = new Vector2())
    {
        if(_explosionPowerOnAxis == Vector2.zero)
        {
            _explosionPowerOnAxis = new Vector2(10, 3);
        }

        // if the object has a rigidbody attached, the exploiding force is applied
        Collider[] colliders = Physics.OverlapSphere(_explosionPosition, _explosionRange);
        
        foreach (Collider hit in colliders)
        {
            Rigidbody rb = hit.GetComponent<Rigidbody>();

            if (rb != null)
                rb.AddExplosionForce(_explosionPowerOnAxis.x, _explosionPosition, _explosionRange, _explosionPowerOnAxis.y);
        }
    }
}
