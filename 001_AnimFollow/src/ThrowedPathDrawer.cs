/*
 * Waits colliderActivationRetard seconds (0.1) after Start in a coroutine, then enables the first
 * Collider found on this object.
 */
using UnityEngine;
using System.Collections;

public class ThrowedPathDrawer : MonoBehaviour
{

    float colliderActivationRetard = 0.1f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ActivateCollisions());
    }

    IEnumerator ActivateCollisions()
    {
        yield return new WaitForSeconds(colliderActivationRetard);

        GetComponent<Collider>().enabled = true;
    }
}
