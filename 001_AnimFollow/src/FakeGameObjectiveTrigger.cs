/*
 * On entry by a Player or FPS_Player collider, this trigger starts the CinematicShow on its own
 * object if there is one, reports a partial objective to the LevelLogicManager found in Start,
 * plays a sound picked by newsKind and destroys its parent.
 */
using UnityEngine;

public class FakeGameObjectiveTrigger : MonoBehaviour {
    public AudioClip goodAudioClip;
    public AudioClip troubleAudioClip;
    public NewsKind newsKind = NewsKind.Bad;
    private LevelLogicManager levelLogicManager;
    private CinematicShow cinematicShow;

    private void Start() {
        cinematicShow = GetComponent<CinematicShow>();
        levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();

        // These calls change the global layer matrix, so repeating the same settings from another
        // trigger changes nothing.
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
            // Unity's object check skips this when no CinematicShow is attached.
            if(cinematicShow) cinematicShow.StartCinematic();
            levelLogicManager.PartialObjectiveReached();

            if(newsKind == NewsKind.Good) {
                AudioSource.PlayClipAtPoint(goodAudioClip, transform.position);
            }
            else if(newsKind == NewsKind.Bad) {
                AudioSource.PlayClipAtPoint(troubleAudioClip, transform.position);
            }

            // PlayClipAtPoint plays from its own temporary object, so the sound outlives this
            // destroy; the trigger needs a parent transform.
            Destroy(transform.parent.gameObject);
        }
    }
}
