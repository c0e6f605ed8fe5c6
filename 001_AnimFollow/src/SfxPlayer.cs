/*
 * Plays a given clip once, at full volume, at a world position.
 */
using UnityEngine;

public class SfxPlayer : MonoBehaviour {
    public void PlayNewAudio(AudioClip _clip, Vector3 _position) {
        AudioSource.PlayClipAtPoint(_clip, _position, 1f);
    }
}
