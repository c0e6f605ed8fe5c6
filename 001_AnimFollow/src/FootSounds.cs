using System;
using UnityEngine;

/// <summary>
/// Footstep clips of one ambience (PlayFootSound.footSounds[], indexed by
/// LevelAudioController.actualAmbient): two alternating clips per locomotion mode.
/// </summary>
[Serializable]
public class FootSounds
{
	public AudioClip sneakFootClip_1;
	public AudioClip sneakFootClip_2;
	public AudioClip walkFootClip_1;
	public AudioClip walkFootClip_2;
	public AudioClip runFootClip_1;
	public AudioClip runFootClip_2;
}
