/*
 * Runs the hands-from-the-ground scare. ActivateEffect spawns the hands prefab in front of the
 * player and spawns a ragdoll through MadnessEffectManager, posed like the player's skeleton. It
 * then hides the player and starts a timer. After effectDuration seconds, Update asks
 * MadnessEffectManager to return to reality and switches itself off.
 */
using UnityEngine;

public class HandsFromGroundEffect : MonoBehaviour {

	public bool enableEffect = false;

	public GameObject handsFromGroundEffect;
	private GameObject actualHandsEffect;
	private float effectTimer;
	public float effectDuration;

	private PlayerVisibilityManager playerVisibilityManager;
	private MadnessEffectManager madnessEffectManager;
	private GameObject player;

	private void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		playerVisibilityManager = GetComponent<PlayerVisibilityManager>();
		madnessEffectManager = GetComponent<MadnessEffectManager>();
	}

	private void Update () {
		if (enableEffect){
			effectTimer += Time.deltaTime;
			if (effectTimer > effectDuration){
				madnessEffectManager.EnableBackToReality();
				effectTimer = 0;
				enableEffect = false;
			}
		}
	}

	public void ActivateEffect () {
		actualHandsEffect = Instantiate(handsFromGroundEffect, player.transform.localPosition + player.transform.forward, player.transform.rotation) as GameObject;
		madnessEffectManager.danielRagdoll = Instantiate(madnessEffectManager.danielRagdollSource, player.transform.position, player.transform.rotation) as GameObject;
		CopyTransformsRecurse(player.transform, madnessEffectManager.danielRagdoll);
		playerVisibilityManager.MakePlayerInvisible();
		enableEffect = true;
	}

	/// <summary>
	/// Copies world position, rotation and local scale from src onto dst. It then recurses into
	/// each dst child that has a same-named direct child under src; children without a match keep
	/// the prefab's pose.
	/// </summary>
	private void CopyTransformsRecurse(Transform src, GameObject dst) {
		dst.transform.position   = src.position;
		dst.transform.rotation   = src.rotation;
		dst.transform.localScale = src.localScale;

		foreach(Transform child in dst.transform) {
			Transform curSrc = src.Find(child.name);
			if (curSrc) CopyTransformsRecurse(curSrc, child.gameObject);
		}
	}
}
