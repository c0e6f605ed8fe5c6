using UnityEngine;

/// <summary>
/// Shared audio clips and prefabs that other scripts use instead of holding their own copies.
/// </summary>
public class UsefullResources : MonoBehaviour
{
    //resources ambient guard specifics
    public AudioClip allowSoundClip;
    public AudioClip denySoundClip;


    //RESOURCE TO SPAWN OUT SIDE OF THE GAMEOBJECT
    public AudioClip throwBrickHitGround, throwEcelctrikTrapkHitGround, throwFireAxeHitGround, throwExplosiveDistractionHitGround;
    public AudioClip enemyProjectileHitted;
    public AudioClip enemyHitted;
    public AudioClip distractionExplosionAudio;

    public GameObject explosion_01_Little;
    public GameObject OW_BarrelFire;
    public GameObject electrickShock;

    /// <summary>
    /// PlayClipAtPoint creates a temporary source, so the sound keeps playing even if this object
    /// is destroyed.
    /// </summary>
    public void PlayAllowButtonSound()
    {
        AudioSource.PlayClipAtPoint(allowSoundClip, transform.position);
    }

    public void PlayDenyButtonSound()
    {
        AudioSource.PlayClipAtPoint(denySoundClip, transform.position);
    }

    /// <summary>
    /// The public AudioClip field with this name; when no field has it, the name is loaded as a
    /// Resources path.
    /// </summary>
    public AudioClip AudioClipNamed(string _name)
    {
        System.Reflection.FieldInfo field = GetType().GetField(_name);
        return field != null ? (AudioClip)field.GetValue(this) : Resources.Load<AudioClip>(_name);
    }
}
