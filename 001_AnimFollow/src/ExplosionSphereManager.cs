using UnityEngine;
using System.Collections;

public class ExplosionSphereManager : MonoBehaviour 
{
	//Esta clase guarda a todos los enemigos a la lista de caza enemigos y los mata.

	public SniperEnemyCollector sniperEnemyCollector;

	// Use this for initialization
	void Start () 
	{
		StartCoroutine(CalculateEnemiesToKill());
	}

	/// <summary>
	/// Runs once, 0.25 seconds after Start. Enemies collected after that are never damaged by this
	/// sphere.
	/// </summary>
	IEnumerator CalculateEnemiesToKill()
	{
		//Pequeño delay para que le de tiempo a los enemigos en colliciona a llamar al metodo explote y estos se guarden en la lista del caza enemigos.
		yield return new WaitForSeconds(0.25f);

		if(sniperEnemyCollector.enemiesList.Count > 0)
		{
			for(int i = 0; i < sniperEnemyCollector.enemiesList.Count; i++)
			{
				sniperEnemyCollector.enemiesList[i].SendMessage("ApplyAllDamegeWithRandomForce");
			}
		}
	}
}
