using UnityEngine;

/// <summary>
/// Ambience of the level: actualAmbient is the index of the footstep set PlayFootSound plays.
/// </summary>
public class LevelAudioController : MonoBehaviour
{
	public int actualAmbient;
}
