using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Trigger sphere (the "EnemyCollector" prefab, or a dead zone) that keeps the sniper enemies
/// inside it, so an explosion or a poison cloud can damage them.
/// </summary>
public class SniperEnemyCollector : MonoBehaviour {

	public List<SniperEnemy_AI> enemiesList = new List<SniperEnemy_AI>();

	void OnTriggerEnter (Collider other) {
		SniperEnemy_AI enemy = other.GetComponentInParent<SniperEnemy_AI>();

		if(enemy && !enemiesList.Contains(enemy)){
			enemiesList.Add(enemy);
		}
	}

	void OnTriggerExit (Collider other) {
		SniperEnemy_AI enemy = other.GetComponentInParent<SniperEnemy_AI>();

		if(enemy){
			enemiesList.Remove(enemy);
		}
	}
}
