/*
 * Gives this rigidbody one burst of torque and force. The force strength is rolled once at
 * startup. The burst fires only on the first late update that sees enableExplosion set while timer
 * is still under waitTimeToStopForce.
 */
using UnityEngine;

public class AddForceExplosion : MonoBehaviour {
    private float forceToAdd, explosionRadius;
    public float minForceToAdd, maxForceToAdd, minExplosionRadius, maxExplosionRadius;
    public bool enableExplosion = false;
    private float timer = 0;
    public float waitTimeToStopForce = 0.5f;

    void Awake() {
        forceToAdd = Random.Range(minForceToAdd, maxForceToAdd);
        explosionRadius = Random.Range(minExplosionRadius, maxExplosionRadius);
    }

    void LateUpdate() {
        timer += Time.deltaTime;
        // timer is never reset, so once it passes waitTimeToStopForce, setting enableExplosion
        // later has no effect.
        if (timer < waitTimeToStopForce) {
            if (enableExplosion) {
                GetComponent<Rigidbody>().AddTorque(new Vector3(100,100,300));
                GetComponent<Rigidbody>().AddForceAtPosition(new Vector3(forceToAdd, forceToAdd, forceToAdd), transform.position, ForceMode.Force);
                enableExplosion = false;
            }
        }
    }
}
