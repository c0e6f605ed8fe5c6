/*
 * Drives a thrown bear that walks toward a destination point and explodes, either when its
 * countdown ends or when ExplodeTeddyFromButton is called. SetThrowedWeaponParameters is the entry
 * point. If Start has not run yet, it calls ManualInit, which gathers the same references and also
 * starts the once-per-second distraction loop. It then sets the waypoint and countdown and starts
 * the timed explosion. Update shows the remaining whole seconds on a TextMesh. Whichever explosion
 * path runs first sets exploded, spawns effects, kills guards in range, pushes rigidbodies and
 * destroys the button and this object.
 */
using UnityEngine;
using System.Collections;

public class ThrowedTeddyBearManager : MonoBehaviour {

    bool throwedWeaponKill = false;
    float stunTime = 15;
    /// <summary>
    /// Radius used by the distraction loop around the bear each second.
    /// </summary>
    float disatractionDistance = 4;
    Vector2 explosionForce = new Vector2(10000,10);

    float timedDestructionWaitTime = 0;

    SphereCollider sphereCollider;
    Vector3 destinationPoint;
    TeddyBearMotionController teddyBearMotionController;

    public TextMesh teddyTimerTextMesh;

    AudioClip explosionAudio;


    /// <summary>
    /// timer holds the countdown length; timerMinus collects elapsed seconds, and only does so once
    /// timer is nonzero.
    /// </summary>
    float timer = 0;
    float timerMinus = 0;

    UsefullResources usefullResources;

    bool exploded = false;

    public GameObject tedyBearExplosionButton;

    // ActiveEnemyManager was put in other script, and only will be present during the first filght of the item
    // BUT when we work the way we should without debugging code this shoudn't be necessary
    ActiveEnemyManager activeEnemyManager;


    /// <summary>
    /// Default of 5, replaced only by a nonzero _range in SetThrowedWeaponParameters.
    /// </summary>
    float explosionRange = 5;

    Transform teddyBearTransform;

    // Use this for initialization
    void Start () {

        sphereCollider = GetComponentInChildren<SphereCollider>();
        teddyBearMotionController = GetComponentInChildren<TeddyBearMotionController>();
        teddyBearTransform = teddyBearMotionController.transform;

        activeEnemyManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ActiveEnemyManager>();

        usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
        explosionAudio = usefullResources.distractionExplosionAudio;

    }


    void ManualInit()
    {

        sphereCollider = GetComponentInChildren<SphereCollider>();
        teddyBearMotionController = GetComponentInChildren<TeddyBearMotionController>();
        teddyBearTransform = teddyBearMotionController.transform;

        activeEnemyManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<ActiveEnemyManager>();

        usefullResources = GameObject.FindWithTag("UsefullScripts").GetComponent<UsefullResources>();
        explosionAudio = usefullResources.distractionExplosionAudio;


        // Necessary to calculate the guards around the destination point
        StartCoroutine(DistractGuardsContinuous());

    }

    // Update is called once per frame
    void Update () {

        // First we discontinue the timer
        if(timer != 0)
            timerMinus += Time.deltaTime;

        // The int cast truncates toward zero: with timer 5 and 2.3 s elapsed, 2.7 shows "2".
        // Before parameters are set, it shows "0".
        teddyTimerTextMesh.text = ((int)(timer - timerMinus)).ToString();
	}

	public void SetThrowedWeaponParameters (bool _killing, float _destructionWaitTime, float _range, Vector3 _destinationPoint) {

        // A null manager means Start has not run yet, for example when this is called right after
        // Instantiate. The references used below must be filled first.
        if (!activeEnemyManager)
        {
            ManualInit();
        }

        destinationPoint = _destinationPoint;

        teddyBearMotionController.SetNextWaypoint(_destinationPoint);

        throwedWeaponKill = _killing;
        timedDestructionWaitTime = _destructionWaitTime;

        timer = _destructionWaitTime;

        // Explodes after _destructionWaitTime seconds unless the button path has already set
        // exploded.
        StartCoroutine(EnableTimedExplosion(_destructionWaitTime));

        // A zero range keeps explosionRange at 5 and leaves the collider radius unchanged.
        if (_range != 0)
        {
            explosionRange = _range;
            // First we set the distraction range for the sphere collider
            sphereCollider = GetComponentInChildren<SphereCollider>();

            sphereCollider.radius = _range;
        }
	}

    public void ExplodeTeddyFromButton()
    {
        // exploded is shared with EnableTimedExplosion, so the blast, kills and destruction happen
        // only once.
        if (!exploded)
        {
            exploded = true;

            PlayAudioClip(explosionAudio);

            // We instantiate a sonsiderably big explosion
            GameObject instantiatedExplosion = Instantiate(usefullResources.explosion_01_Little, teddyBearMotionController.transform.position, Quaternion.identity) as GameObject;
            GameObject instantiatedFire = Instantiate(usefullResources.OW_BarrelFire, teddyBearMotionController.transform.position, Quaternion.identity) as GameObject;


            // Range is measured from the moving child bear's position, not this root object's.
            activeEnemyManager.KillGuardInRange_TeddyBear(teddyBearTransform.position, explosionRange);
            AddExplodingForceToAroundObjects(teddyBearTransform.position, explosionRange, explosionForce);
            teddyBearMotionController.DestroyDestinationParticles();

            // Destroying this object also ends its running coroutines, including the pending timer
            // and the distraction loop.
            Destroy(tedyBearExplosionButton);
            Destroy(gameObject);
        }
    }

    IEnumerator EnableTimedExplosion(float _waitTime)
    {
        yield return new WaitForSeconds(_waitTime);

        // Skips everything if the button already triggered the explosion.
        if (!exploded)
        {
            exploded = true;

            PlayAudioClip(explosionAudio);

            // We instantiate a sonsiderably big explosion
            GameObject instantiatedExplosion = Instantiate(usefullResources.explosion_01_Little, teddyBearMotionController.transform.position, Quaternion.identity) as GameObject;
            GameObject instantiatedFire = Instantiate(usefullResources.OW_BarrelFire, teddyBearMotionController.transform.position, Quaternion.identity) as GameObject;


            activeEnemyManager.KillGuardInRange_TeddyBear(teddyBearTransform.position, explosionRange);
            AddExplodingForceToAroundObjects(teddyBearTransform.position, explosionRange, explosionForce);
            teddyBearMotionController.DestroyDestinationParticles();

            Destroy(tedyBearExplosionButton);
            Destroy(gameObject);
        }
    }

    void AddExplodingForceToAroundObjects(Vector3 _explosionPosition, float _explosionRange, Vector2 _explosionPowerOnAxis = new Vector2())
    {
        // Both callers here pass explosionForce (10000, 10), so this (10, 3) fallback applies only
        // to a zero vector.
        if (_explosionPowerOnAxis == Vector2.zero)
        {
            _explosionPowerOnAxis = new Vector2(10, 3);
        }

        // if the object has a rigidbody attached, the exploiding force is applied
        Collider[] colliders = Physics.OverlapSphere(_explosionPosition, _explosionRange);

        foreach (Collider hit in colliders)
        {
            // Gun colliders are skipped, so their rigidbodies get no push.
            if (hit.CompareTag("Enemy_Gun_Collider") || hit.CompareTag("Enemy_Gun_Collider_Head"))
                continue;


            Rigidbody rb = hit.GetComponent<Rigidbody>();

            // x is the force and y the upward modifier; the force falls off with distance up to
            // _explosionRange.
            if (rb != null)
                rb.AddExplosionForce(_explosionPowerOnAxis.x, _explosionPosition, _explosionRange, _explosionPowerOnAxis.y);
        }
    }

    IEnumerator DistractGuardsContinuous()
    {
        while(true)
        {
            // The wait comes first, so the first distraction check happens one second after
            // ManualInit.
            yield return new WaitForSeconds(1);

            // Only started from ManualInit, so it runs only when SetThrowedWeaponParameters is
            // called before Start.
            activeEnemyManager.ManageEnemiesThatCanBeDistractedInThisPointOnly(teddyBearTransform.position, disatractionDistance, true);
        }
    }


    void PlayAudioClip(AudioClip clip)
    {
        // The sound plays at this root object's position, while the effects spawn at the child
        // bear's position.
        AudioSource.PlayClipAtPoint(clip, transform.position);
    }
}
