/*
 * Coordinates shootable ambient objects in sniper levels. For each horde it enables only that
 * horde's interactive object set, resets per-sequence hit progress from its
 * AmbientInteractionsSequencesInfo, and lists the SniperEnemy_AI enemies under its
 * EnemiesContainer child. Each hit reported by a WorldInteractionObjectManager is judged here and
 * answered by a call to that object's right, wrong or dead-zone method.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldInteractionCotroller : MonoBehaviour 
{
	private AmbientInteractionsSequencesInfo ambientInteractionsSequencesInfo;
	public GameObject[] ordeDrivenInteractiveObjects = new GameObject[0];
	public int[] actualSequencesInfo = new int[0];

	/// <summary>
	/// For each sequence, the last position hit in order; -1 means none yet, and an empty array
	/// makes every sequence hit do nothing.
	/// </summary>
	public int[] actualHittedPositionInSequences = new int[0];

	public GameObject testInstantiation;

	private LevelLogicManager levelLogicManager;

	private EnemyOrdeSpawner enemyOrdeSpawner;

	private List<GameObject> enemiesInThisHorde = new List<GameObject>();

	// Use this for initialization
	void Start () 
	{
		levelLogicManager = GetComponent<LevelLogicManager>();

		if(levelLogicManager.isSniperLevel)
		{
			enemyOrdeSpawner = GameObject.Find("OrdeEnemySpawner").GetComponent<EnemyOrdeSpawner>();

			ActivateInteractiveObject(0);
		}

	}

	public void AmbientInteractionHappened(WorldInteractionObjectManager _worldInteractionObjectManager, RaycastHit _hitInfo)
	{
		AmbientInteractionKind _interactionKind = _worldInteractionObjectManager.interactionKind;
		int _sequence = _worldInteractionObjectManager.sequence;
		int _sequencePositionNumber = _worldInteractionObjectManager.sequencePositionNumber;

		// Falling objects and fire always count as right hits, with no order to follow.
		if(_interactionKind == AmbientInteractionKind.fallingObject)
		{
			_worldInteractionObjectManager.ActivateEffectRight();
		}

		else if(_interactionKind == AmbientInteractionKind.fire)
		{
			_worldInteractionObjectManager.ActivateEffectRight();
		}

		else
		{
			if(actualHittedPositionInSequences.Length > 0)
			{
				// A hit is accepted only as the next position. With sequencesInfo[0] = 3, hitting
				// positions 0, 1, 2 in turn ends at 2 == 3 - 1 and spawns the dead zone, while
				// hitting 2 after 0 plays the wrong effect and keeps progress at 0.
				if(_sequencePositionNumber == actualHittedPositionInSequences[_sequence] + 1)
				{
					actualHittedPositionInSequences[_sequence] = _sequencePositionNumber;

					// Position 0 skips the completion check, so a one-position sequence never
					// reaches ActivateDeadZone here.
					if(_sequencePositionNumber == 0)
					{
						_worldInteractionObjectManager.ActivateEffectRight();
					}

					else
					{
						_worldInteractionObjectManager.ActivateEffectRight();

						if(ambientInteractionsSequencesInfo)
						{
							if(actualHittedPositionInSequences[_sequence] == ambientInteractionsSequencesInfo.sequencesInfo[_sequence] - 1)
							{
								_worldInteractionObjectManager.ActivateDeadZone();
							}
						}
					}
				}
				
				else 
				{
					_worldInteractionObjectManager.ActivateEffectWrong();
				}
			}
		}
	}

	public void ActivateInteractiveObject(int _actualOrde)
	{
		// Cleared first, so an out-of-range _actualOrde leaves no sequence progress.
		actualHittedPositionInSequences = new int[0];

		for (int i=0; i<ordeDrivenInteractiveObjects.Length; i++) 
		{
			if(i != _actualOrde)
			{
				ordeDrivenInteractiveObjects[i].SetActive(false);
			}
			
			else
			{
				ordeDrivenInteractiveObjects[i].SetActive(true);

				ambientInteractionsSequencesInfo = ordeDrivenInteractiveObjects[i].GetComponent<AmbientInteractionsSequencesInfo>();
				actualHittedPositionInSequences = new int [ambientInteractionsSequencesInfo.sequencesInfo.Length];

				for(int l  = 0; l < actualHittedPositionInSequences.Length; l++)
				{
					
					actualHittedPositionInSequences[l] = -1;
				}
			}
		}

		FindEnemiesInThisHorde(_actualOrde);
	}

	private void FindEnemiesInThisHorde(int _actualOrde)
	{
		if(_actualOrde < 0 || _actualOrde >= ordeDrivenInteractiveObjects.Length)
		{
			enemiesInThisHorde = new List<GameObject>();
			return;
		}

		Transform _enemiesContainer = ordeDrivenInteractiveObjects[_actualOrde].transform.SearchInChildren("EnemiesContainer");

		SniperEnemy_AI[] _enemiesOnContainer = _enemiesContainer.GetComponentsInChildren<SniperEnemy_AI>();

		enemiesInThisHorde = new List<GameObject>();

		for(int i = 0; i < _enemiesOnContainer.Length; i++)
		{
			enemiesInThisHorde.Add(_enemiesOnContainer[i].gameObject);
		}

	}

	/// <summary>
	/// Returns the live list; it is replaced, not cleared, on each activation.
	/// </summary>
	public List<GameObject> GetEnemiesForThisHorde()
	{
		return enemiesInThisHorde;
	}


	
}
