using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Assigns roles to guards that spot the player: one master who chases, one defender at the level's
/// defend point and slaves sent to cover points found around the master.
/// </summary>
public class GuardMainManager : MonoBehaviour
{
	public DoneEnemyAI masterGuard;
	public DoneEnemyAI defendingGuard;
	public List<DoneEnemyAI> slavesGuards = new List<DoneEnemyAI>();
	private LevelLogicManager levelLogicManager;
	private EndLevelController endLevelController;
	private int maxdefendingGuards = 2;
	private PlayerEnemySight_Optim playerEnemySight_Optim;
	private GameObject actualGuardDefendPoint;
	private DoneLastPlayerSighting doneLastPlayerSighting;
	private int actualDefendingGuard = 0;
	private FindBestCoverAroundTarget findBestCoverAroundTarget;

	void Start()
	{
		levelLogicManager = GetComponent<LevelLogicManager>();
		endLevelController = GetComponent<EndLevelController>();
		doneLastPlayerSighting = GetComponent<DoneLastPlayerSighting>();
		// The main screen has no player collider or cover finder, so those lookups are skipped
		// there and the helper fields stay null.
		if(Application.loadedLevelName != "MainScreen")
		{
			playerEnemySight_Optim = GameObject.Find("PlayerSphereCollider").GetComponent<PlayerEnemySight_Optim>();
			findBestCoverAroundTarget = GameObject.FindGameObjectWithTag("HELPER_CoverFinder").GetComponent<FindBestCoverAroundTarget>();
		}
	}

	//START METHOD FOR COMMANDER
	public void NeedOrderForEnemySeeing(DoneEnemyAI _enemyAI)
	{
		//если новоиспеченное гвардейское существо работает в режиме ожидания
		if (_enemyAI.actualGuardBeahviourMode == DoneEnemyAI.GuardBeahviourMode.Unsetted)
		{
			//если есть кто-то, кто уже участвует в погоне,
			if (doneLastPlayerSighting.numberOfEnemyesAllerted > 0)
			{
				//если защитника пока нет, а точка для защиты уже есть, определяем этого гардена как защитника
				if (defendingGuard == false && actualGuardDefendPoint != null)
				{
					// The defender goes to the shared defendant marker, moved onto the defend
					// point set by the level manager.
					findBestCoverAroundTarget.guardDefendantDestinationPoint.transform.position = actualGuardDefendPoint.transform.position;
					_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Defefendant, findBestCoverAroundTarget.guardDefendantDestinationPoint.transform);
					defendingGuard = _enemyAI;
				}
				//а если защитника уже назначили, всем остальным поставить роль рабочих
				else
				{
					//get destination point for slaves guards from CoverFinder
					_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Slave, findBestCoverAroundTarget.GetCoverDestinationTransform());
					slavesGuards.Add(_enemyAI);
				}
			}
			//если нет еще преследователей
			else
			{
				//если главнокомандующего тоже нет, назначаем гардена им
				if(masterGuard == null)
				{
					// The first alerted guard with nobody in chase becomes master and the cover
					// search is centred on him.
					_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Master, null);
					masterGuard = _enemyAI;
					findBestCoverAroundTarget.StartCoverFinder(_enemyAI.transform);
				}
				//в противном случае
				else
				{
					//если защитника пока нет, назначаем этого гардена защитником
					if(defendingGuard == false && actualGuardDefendPoint != null)
					{
						// Like the branch above, this one checks that a defend point has
						// been set.
						findBestCoverAroundTarget.guardDefendantDestinationPoint.transform.position = actualGuardDefendPoint.transform.position;
						_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Defefendant, findBestCoverAroundTarget.guardDefendantDestinationPoint.transform);
						defendingGuard = _enemyAI;
					}
					//а если защитник есть
					else
					{
						//get destination point for slaves guards
						_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Slave, findBestCoverAroundTarget.GetCoverDestinationTransform());
						slavesGuards.Add(_enemyAI);
					}	
				}
			}

			// Each guard is counted as alerted only once, and only when he is acting and neither
			// distracted nor suspicious.
			if(_enemyAI.addedToAllerted == false 
			   && _enemyAI.actualEnemyAction != DoneEnemyAI.EnemyActions.idleStand 
			   && !_enemyAI.enemySight.enemyDistracted
			   && !_enemyAI.enemySight.isSuspecting)
			{
				doneLastPlayerSighting.numberOfEnemyesAllerted++;
				_enemyAI.addedToAllerted = true;
			}
		}
		else
		{
			//если уже варится судьба, направить са к главнокомандующем 
			switch (_enemyAI.actualGuardBeahviourMode)
			{
			case DoneEnemyAI.GuardBeahviourMode.Master:
				_enemyAI.SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer);
				_enemyAI.SetEnemyAction(DoneEnemyAI.EnemyActions.chase);
				break;

			// If the master is gone, the reporting slave is taken out of the list and promoted
			// before the chase order is given.
			case DoneEnemyAI.GuardBeahviourMode.Slave:
				//если гардена коммандуйчего не существует
				if(masterGuard == null)
				{
					for(int i = 0; i < slavesGuards.Count; i++)
					{
						if(slavesGuards[i] == _enemyAI)
						{
							slavesGuards.RemoveAt(i);
							break;
						}
					}
					masterGuard = _enemyAI;
				}
				//обновляем луч фонарика если мастер погиб в слейве или защитнике
				masterGuard.SetPersonalSightToPlayerPosition();
				//назначаем его действия комманданьте
				masterGuard.SetEnemyAction(DoneEnemyAI.EnemyActions.chase);
				//и остальных включаем в список слейвов
				for(int i = 0; i < slavesGuards.Count; i++)
				{
					slavesGuards[i].SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Slave, null);
				}
				break;
			case DoneEnemyAI.GuardBeahviourMode.Defefendant :
				//если гардена коммандуйчего не существует
				if(masterGuard == null)
				{
					defendingGuard = null;
					masterGuard = _enemyAI;
				}
				//обновляем луч фонарика если мастер погиб
				masterGuard.SetPersonalSightToPlayerPosition();
				//назначаем его действия комманданьте
				masterGuard.SetEnemyAction(DoneEnemyAI.EnemyActions.chase);
				//и остальных включаем в список слейвов
				for(int i = 0; i < slavesGuards.Count; i++)
				{
					slavesGuards[i].SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Slave, null);
				}
				break;
			}
		}
	}

	public void NeedOrderForChaseCompleted(DoneEnemyAI _enemyAI)
	{
		switch(_enemyAI.actualGuardBeahviourMode)
		{
		case DoneEnemyAI.GuardBeahviourMode.Unsetted:
			break;
		case DoneEnemyAI.GuardBeahviourMode.Master :
			_enemyAI.SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookingAround);
			_enemyAI.SetEnemyAction(DoneEnemyAI.EnemyActions.search);
			for(int i = 0; i < slavesGuards.Count; i++)
			{
				slavesGuards[i].SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookingAround);
			}
			break;
		case DoneEnemyAI.GuardBeahviourMode.Slave :
			//на этом этапе ничего не происходит и все стоят
			break;
		case DoneEnemyAI.GuardBeahviourMode.Defefendant :
			//на этом этапе ничего не происходит и защитник стоит
			break;
		}
	}

	public void NeedOrderForSearchCompleted(DoneEnemyAI _enemyAI)
	{
		switch(_enemyAI.actualGuardBeahviourMode)
		{
		case DoneEnemyAI.GuardBeahviourMode.Unsetted:
			_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
			break;
		case DoneEnemyAI.GuardBeahviourMode.Master :
			ResetGuardCoverPointUsage();
			findBestCoverAroundTarget.StopCoverFinder();
			break;
		case DoneEnemyAI.GuardBeahviourMode.Slave :
			break;
		case DoneEnemyAI.GuardBeahviourMode.Defefendant :

			break;
		}
	}

	/// <summary>
	/// Hands command to the first slave, then to the defender; with nobody left every role is
	/// cleared and the cover search stops.
	/// </summary>
	public void MasterCommanderIsDead(DoneEnemyAI _enemyAI)
	{
		_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		//если есть слуги, назначаем первого в список командиром
		if(slavesGuards.Count > 0)
		{
			slavesGuards[0].SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Master, null);
			slavesGuards[0].SetEnemyAction(DoneEnemyAI.EnemyActions.chase);
			slavesGuards[0].SetPersonalSightToPlayerPosition();
			masterGuard = slavesGuards[0];
			findBestCoverAroundTarget.StartCoverFinder(slavesGuards[0].transform);
			// The new master is removed from the slave list after the cover search restarts around
			// him.
			slavesGuards.RemoveAt(0);
		}
		//а если слуг нет то защитник идет командовать
		else if(defendingGuard != null)
		{
			defendingGuard.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Master, null);
			defendingGuard.SetEnemyAction(DoneEnemyAI.EnemyActions.chase);
			defendingGuard.SetPersonalSightToPlayerPosition();
			masterGuard = defendingGuard;
			findBestCoverAroundTarget.StartCoverFinder(defendingGuard.transform);
			defendingGuard = null;
			
		}
		//но если не кого назначить, освобождаем все точки укрытия, чтобы будущие мастера были свободны
		else
		{
			ResetGuardCoverPointUsage();
			findBestCoverAroundTarget.StopCoverFinder();
		}
	}

	public void SlaveIsDead(DoneEnemyAI _enemyAI)
	{
		_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		for(int i = 0; i < slavesGuards.Count; i++)
		{
			if(slavesGuards[i] == _enemyAI)
			{
				slavesGuards.RemoveAt(i);
				break;
			}
		}
	}

	//message from guardd when he is killed
	public void DefendantIsDead(DoneEnemyAI _enemyAI)
	{
		_enemyAI.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		// Only a slave can replace the defender; with no slaves the defender role stays empty.
		if(slavesGuards.Count > 0)
		{
			slavesGuards[0].SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Defefendant , findBestCoverAroundTarget.guardDefendantDestinationPoint.transform);
			defendingGuard = slavesGuards[0];
			slavesGuards.RemoveAt(0);
		}
	}

	public void GoToFindPlayer(DoneEnemyAI _enemyAI)
	{
		switch (_enemyAI.actualGuardBeahviourMode)
		{
		case DoneEnemyAI.GuardBeahviourMode.Unsetted:
			break;
		case DoneEnemyAI.GuardBeahviourMode.Master:
			break;
		case DoneEnemyAI.GuardBeahviourMode.Slave:
			break;
		case DoneEnemyAI.GuardBeahviourMode.Defefendant:
			break;
		}
	}

	public Vector3 GetMasterCommanderPosition()
	{
		// Returns the world origin when there is no master, so callers cannot tell that apart from
		// a master standing at the origin.
		return masterGuard != null ? masterGuard.transform.position : Vector3.zero;
	}
	//END METHOD FOR COMMANDER
	//START METHOD FOR LEVEL MANAGER
	public void SetGuardDefendPoint(GameObject _defendoPoint)
	{
		actualGuardDefendPoint = _defendoPoint;
	}
	//END LEVEL MANAGER

	public void ResetGuardCoverPointUsage()
	{
		masterGuard.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		masterGuard = null;
		for(int i = 0; i < slavesGuards.Count; i++)
		{
			slavesGuards[i].SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		}
		slavesGuards.Clear();
		if(defendingGuard)
		{
			defendingGuard.SetGuardBehaviour(DoneEnemyAI.GuardBeahviourMode.Unsetted, null);
		}
		defendingGuard = null;
		actualDefendingGuard = 0;
	}
}
