using UnityEngine;
using System.Collections;

public class SniperBulletPoisonEffectManager : MonoBehaviour 
{
	//Esta clase recive daño cada un tiempo, a todos los enemigos dentro de la clase del SniperEnemyCollecot.

	public SniperEnemyCollector sniperEnemyCollector;

	public int poisonDamage = 50;
	public float damageWaitTime = 0.8f;

	// Use this for initialization
	void Awake () 
	{
		StartCoroutine(PoisonDamageMAanger());
	}

	/// <summary>
	/// Damages every listed enemy at once, then every damageWaitTime seconds while this object
	/// lives, skipping null entries. With the defaults that is 50 damage every 0.8 seconds.
	/// </summary>
	IEnumerator PoisonDamageMAanger()
	{

		while(true)
		{
			for(int i = 0; i < sniperEnemyCollector.enemiesList.Count;i++)
			{
				if(sniperEnemyCollector.enemiesList[i] != null)
				{
					sniperEnemyCollector.enemiesList[i].TakePoisonDamageFromEnemyCollecotr(poisonDamage);
				}
			}
			
			yield return new WaitForSeconds(damageWaitTime);
		}
	}
}
