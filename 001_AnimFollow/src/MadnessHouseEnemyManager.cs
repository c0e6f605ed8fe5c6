/*
 * Enemy that plays its assigned clip from the start, turns to face the player every frame, and
 * either scares the player on contact or fades out and removes itself. Start finds both managers
 * on the object named MadnessEffectManager and the player by tag; it must run before any trigger
 * or LateUpdate.
 */
using UnityEngine;

public class MadnessHouseEnemyManager : MonoBehaviour
{
    public AudioClip audioClip;

    public bool scaryOnTrigger = true;

    public float waitTimeForDestroy = 8f;
    private float timer = 0f;

    private Transform _transform;
    private Transform playerTransform;
    private AudioSource audioSource;

    MadnessHouseTripController madnessHouseTripController;
    MadnessEffectManager madnessRoomManager;

    void Start () 
    {
        _transform = transform;
        madnessHouseTripController = GameObject.Find ("MadnessEffectManager").GetComponent<MadnessHouseTripController> ();
        madnessRoomManager = GameObject.Find ("MadnessEffectManager").GetComponent<MadnessEffectManager> ();
        playerTransform = GameObject.FindGameObjectWithTag ("Player").transform;

        audioSource = GetComponent<AudioSource> ();
        audioSource.clip = audioClip;
        audioSource.Play ();
    }

    void OnTriggerEnter (Collider other)
    {
        if (scaryOnTrigger && other.GetComponent<Collider> ().tag == "Player") {
            madnessRoomManager.ShowScaryFace ();
            madnessHouseTripController.PlayerWasScared ();
            Destroy (gameObject);
        }
    }

    void LateUpdate ()
    {
        _transform.LookAt (playerTransform.position);

        timer += Time.deltaTime;

        if (timer > waitTimeForDestroy) {
            // Volume drops by 0.01 per frame, not per second, so from full volume 1 the fade takes
            // 100 frames once waitTimeForDestroy seconds have passed.
            audioSource.volume -= 0.01f;
            if (audioSource.volume <= 0f) {
                DestroyImmediate (gameObject);
            }
        }
    }
}
