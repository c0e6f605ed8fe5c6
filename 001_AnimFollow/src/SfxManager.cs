/*
 * Picks a clip by sound kind and plays it once at a world position. Crates and bullet fly-bys draw
 * a random clip from their arrays; barrels use one fixed clip.
 */
using System;
using UnityEngine;

public class SfxManager : MonoBehaviour {
    public AudioClip fallingBarrel;
    public AudioClip[] fallingCrate = new AudioClip[0];
    public AudioClip[] bulletsFlyByList = new AudioClip[0];

    public enum SfxKind { Crate, Barrel, BulletsFlyBy}

    public void PlaySfxSound(Vector3 _position, SfxKind _sfxKind) {
        // The default reads fallingCrate[0], so fallingCrate needs at least one clip for every
        // kind, barrels included.
        AudioClip tempClip = fallingCrate[0];
        switch (_sfxKind) {
            case SfxKind.Crate:
                // Integer Random.Range excludes the upper bound, so with 3 clips the index is 0, 1
                // or 2.
                tempClip = fallingCrate[UnityEngine.Random.Range(0, fallingCrate.Length)];
                break;
            case SfxKind.Barrel:
                tempClip = fallingBarrel;
                break;
            case SfxKind.BulletsFlyBy:
                tempClip = bulletsFlyByList[UnityEngine.Random.Range(0, bulletsFlyByList.Length)];
                break;
        }
        AudioSource.PlayClipAtPoint(tempClip, _position, 1f);
    }
}
