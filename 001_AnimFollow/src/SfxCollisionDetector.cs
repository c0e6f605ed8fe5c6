/*
 * Plays a collision sound through the game controller's SfxManager when this object is hit hard
 * enough.
 */
using UnityEngine;

public class SfxCollisionDetector : MonoBehaviour {
    private SfxManager sfxManager;
    private Transform _transform;
    public SfxManager.SfxKind objectKind;
    private float highDistance = 3;

    void Start() {
        _transform = transform;
        sfxManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<SfxManager>();
    }

    void OnCollisionEnter(Collision _hit) {
        // Only impacts with a relative speed above 3 make a sound: 2.5 stays silent, while 4 plays
        // objectKind's clip at this position.
        if (_hit.relativeVelocity.magnitude > highDistance) {
            sfxManager.PlaySfxSound(_transform.position, objectKind);
        }
    }
}
