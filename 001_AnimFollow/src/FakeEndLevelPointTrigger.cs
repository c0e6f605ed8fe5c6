/*
 * When a collider tagged Player or FPS_Player enters this trigger, it reports a partial objective
 * to the LevelLogicManager on the object tagged GameController, plays a sound where the trigger
 * stands and destroys itself, so it acts only once.
 */
using UnityEngine;

public class FakeEndLevelPointTrigger : MonoBehaviour 
{
    public AudioClip troubleAudioClip;
    private LevelLogicManager levelLogicManager;

    private void Start() {
        levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();

        // These calls change the global layer collision matrix, so they turn off contact between
        // layer 26 and each listed layer, layer 26 included, for every object in the scene and not
        // just this one.
        Physics.IgnoreLayerCollision(0, 26, true);
        Physics.IgnoreLayerCollision(9, 26, true);
        Physics.IgnoreLayerCollision(10, 26, true);

        Physics.IgnoreLayerCollision(11, 26, true);
        Physics.IgnoreLayerCollision(12, 26, true);

        Physics.IgnoreLayerCollision(13, 26, true);
        Physics.IgnoreLayerCollision(14, 26, true);
        Physics.IgnoreLayerCollision(26, 26, true);
        Physics.IgnoreLayerCollision(16, 26, true);
        Physics.IgnoreLayerCollision(20, 26, true);
        Physics.IgnoreLayerCollision(21, 26, true);
        Physics.IgnoreLayerCollision(23, 26, true);
        Physics.IgnoreLayerCollision(24, 26, true);
        Physics.IgnoreLayerCollision(25, 26, true);
    }

    private void OnTriggerEnter(Collider other) {
        if(other.GetComponent<Collider>().tag == "Player" || other.GetComponent<Collider>().tag == "FPS_Player") {
            levelLogicManager.PartialObjectiveReached();
            AudioSource.PlayClipAtPoint(troubleAudioClip, transform.position);
            Destroy(gameObject);
        }
    }
}
