/*
 * Plays the key-grab clip at this object's position and reports a partial objective to the
 * GameController's LevelLogicManager when the Player-tagged object enters this trigger.
 */
using UnityEngine;

public class DoneKeyPickup : MonoBehaviour {

    public AudioClip keyGrab;

    private GameObject player;
    
    private LevelLogicManager levelLogicManager;

    private void Awake ()
    {
        player = GameObject.FindGameObjectWithTag ("Player");
        
        levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
    }

    private void OnTriggerEnter (Collider other)
    {
        // Compared by reference with the object cached in Awake, so a collider on a child of the
        // player does not match.
        if (other.gameObject == player)
        {
            AudioSource.PlayClipAtPoint(keyGrab, transform.position);
            levelLogicManager.PartialObjectiveReached();
        }
    }
}
