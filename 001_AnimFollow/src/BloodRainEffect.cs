using UnityEngine;

/// <summary>
/// Madness effect on the MadnessEffectManager object: a rain of blood falls around the player for
/// effectDuration seconds.
/// </summary>
public class BloodRainEffect : MonoBehaviour {

	public GameObject bloodRainSource;
	public float effectDuration = 6f;
	public float rainHeight = 6f;

	private Transform player;

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}

	public void StartBloodRain () {
		GameObject bloodRain = Instantiate(bloodRainSource, player.position + Vector3.up * rainHeight, Quaternion.identity) as GameObject;
		// Parented so the rain follows the player.
		bloodRain.transform.parent = player;
		Destroy(bloodRain, effectDuration);
	}
}
