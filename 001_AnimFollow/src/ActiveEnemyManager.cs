/*
 * Keeps the enemy objects near the player active and switches the rest off, and passes noises,
 * distractions and explosions to the guards they should reach. Start caches the player's
 * components. Outside sniper levels, open-world levels and the MainScreen scene, it then starts a
 * loop that every quarter second turns each object in EndLevelController.enemiesInLevel on or off
 * by distance and viewing side. The same loop records a distance for each enemy in a list that is
 * kept index-aligned with that enemy list. The public Manage methods walk
 * EndLevelController.enemiesAI and use NavMesh path length to decide which guards react.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActiveEnemyManager : MonoBehaviour {
	/// <summary>
	/// Largest NavMesh path length, in world units, over which a guard reacts to
	/// ManageEnemiesThatCanHearThis.
	/// </summary>
	public float shootEaringDistance = 12.5f;
	
	public EndLevelController endLevelController;
	
	GameObject player;
	Transform playerTransform;
	DonePlayerHealth donePlayerHealth;
	LevelLogicManager levelLogicManager;
	
	/// <summary>
	/// Full cone angle in degrees; both loops compare against half of it.
	/// </summary>
	public float playerFieldOfViewAngle;
	public float frontVisibleDistance;
	public float backVisibleDistance;
	/// <summary>
	/// Indexed like enemiesInLevel: a slot is appended as Infinity when the enemy list grows and
	/// removed through RemoveEnemyFromDistancesList, so the two lists must shrink together or
	/// indices stop matching.
	/// </summary>
	public List<float> enemiesDistancesFromPlayer = new List<float>();
	/// <summary>
	/// Enemy count seen at the last growth check; used to know how many new slots to append.
	/// </summary>
	public int oldEnemiesCount;
	
	/// <summary>
	/// True while ManageEnemiesForShooting has hidden the enemies; both loops skip their work then.
	/// </summary>
	public bool shootingEnemiesIsWorking;
	
	TakeControlOfGuardManager takeControlOfGuardManager;
	
	PlayerEnemySight_Optim playerEnemySight_Optim;

	// Use this for initialization
	
	void Start () {
		endLevelController = GetComponent<EndLevelController>();
		
		player = GameObject.FindGameObjectWithTag("Player");
		playerTransform = player.transform;
		donePlayerHealth = player.GetComponent<DonePlayerHealth>();
		takeControlOfGuardManager  = player.GetComponent<TakeControlOfGuardManager>();
		levelLogicManager = GetComponent<LevelLogicManager>();
		
		// Open-world levels double both ranges, e.g. 30 and 15 become 60 and 30.
		if(levelLogicManager.openWorldLevel){
			frontVisibleDistance *= 2.0f;
			backVisibleDistance *= 2.0f;
		}
		
		if(!levelLogicManager.isSniperLevel && !levelLogicManager.openWorldLevel && Application.loadedLevelName != "MainScreen")
			StartCoroutine(EnemyDistanceActivator());
	}
	
	/// <summary>
	/// Runs forever, one pass every 0.25 s. A pass is skipped while the player is dead, has
	/// finished the level, is in the shooting phase or cannot be discovered, so enemies keep their
	/// current active state during those periods.
	/// </summary>
	IEnumerator EnemyDistanceActivator(){			
		while(true){
			if(donePlayerHealth.health > 0 && !endLevelController.playerFinishedLevel && !shootingEnemiesIsWorking && !takeControlOfGuardManager.playerCannotBeDiscovered){
				for (int i = 0; i < endLevelController.enemiesInLevel.Count; i++){
					// Grows the distance list when enemiesInLevel has gained entries, e.g. a count
					// going from 4 to 6 appends two Infinity slots; a shrink appends nothing and
					// only updates the stored count.
					if(oldEnemiesCount != endLevelController.enemiesInLevel.Count){
						for(int j = 0; j < endLevelController.enemiesInLevel.Count - oldEnemiesCount; j++)
							enemiesDistancesFromPlayer.Add(Mathf.Infinity);
						oldEnemiesCount = endLevelController.enemiesInLevel.Count;
					}
					if(endLevelController.enemiesInLevel[i] != null){
						
						// direction points from the enemy to the player, so an enemy straight
						// ahead of the player gives an angle near 180° against the player's
						// forward, and one straight behind gives an angle near 0°.
						Vector3 direction = playerTransform.transform.position - endLevelController.enemiesInLevel[i].transform.position;
						float angle = Vector3.Angle(direction, playerTransform.transform.forward);
						float distance = Vector3.Distance(playerTransform.position, endLevelController.enemiesInLevel[i].transform.position);
						Vector3 distanceFromPlayer = endLevelController.enemiesInLevel[i].transform.position - playerTransform.position;	
						
						// Enemies more than 1.8 units above or below the player get 5 added, e.g.
						// one 10 units away and 3 higher is stored as 15.
						if(Mathf.Abs(distanceFromPlayer.y) < 1.8f)
							enemiesDistancesFromPlayer[i] = distance;
						else
							enemiesDistancesFromPlayer[i] = distance + 5;
						
						// With a 120° field of view the threshold is 60°: enemies outside the rear
						// cone use frontVisibleDistance, and those inside it use
						// backVisibleDistance. Objects beyond the range are deactivated and closer
						// ones reactivated; the activeInHierarchy checks avoid repeated SetActive
						// calls.
						if(angle > playerFieldOfViewAngle * 0.5f) {
							if(distance > frontVisibleDistance){
								if(endLevelController.enemiesInLevel[i].activeInHierarchy)
									endLevelController.enemiesInLevel[i].SetActive(false);
							}else{
								if(!endLevelController.enemiesInLevel[i].activeInHierarchy)
									endLevelController.enemiesInLevel[i].SetActive(true);
							}
						}else{
							if(distance > backVisibleDistance){
								if(endLevelController.enemiesInLevel[i].activeInHierarchy)
									endLevelController.enemiesInLevel[i].SetActive(false);
							}else{
								if(!endLevelController.enemiesInLevel[i].activeInHierarchy)
									endLevelController.enemiesInLevel[i].SetActive(true);
							}
						}
					}else{
						// Null entries are logged and skipped, and their distance slot keeps its
						// old value.
						Debug.LogError("QUESTO è UN ERRORE NON DEVONO MAI ESSERCI GUARD NULL IN QUESTA LISTA");
					}
				}
			}
		

			yield return new WaitForSeconds(0.25f);	
		}
	}
	
	
	/// <summary>
	/// Per-frame sight pass over enemiesAI with the same front/rear split. Inside range, when enemy
	/// sight is enabled it runs the sight, dead-guard and hearing checks, plus the other-guards
	/// check once a guard has spotted the player; otherwise only the disguise recognition runs. Out
	/// of range, the guard's seeing and listening flags and its exclamation point are cleared.
	/// </summary>
	IEnumerator GuardBrainManager(){			
		while(true){
			if(donePlayerHealth.health > 0 && !endLevelController.playerFinishedLevel && !shootingEnemiesIsWorking && !takeControlOfGuardManager.playerCannotBeDiscovered){
				for (int i = 0; i < endLevelController.enemiesAI.Count; i++){
					if(endLevelController.enemiesAI[i] != null){
						
						Vector3 direction = playerTransform.transform.position - endLevelController.enemiesAI[i].transform.position;
						float angle = Vector3.Angle(direction, playerTransform.transform.forward);
						float distance = Vector3.Distance(playerTransform.position, endLevelController.enemiesAI[i].transform.position);
						
						if(angle > playerFieldOfViewAngle * 0.5f) {
							if(distance < frontVisibleDistance){
								if(playerEnemySight_Optim.enableEnemySight){
									// Only one reset timer runs at a time; ResetEnemySeePlayer
									// clears the flag after 0.25 s, so oneEnemySeePlayer is
									// dropped at most about four times a second.
									if(!playerEnemySight_Optim.enemySeeResetEnabled){
										playerEnemySight_Optim.enemySeeResetEnabled = true;
										StartCoroutine(ResetEnemySeePlayer());
									}
									endLevelController.enemiesAI[i].enemySight.EnemyNowSeePlayer();
									endLevelController.enemiesAI[i].enemySight.SeeDeadGuards();
									endLevelController.enemiesAI[i].enemySight.EnemyNowCanHearPlayer();
									if(playerEnemySight_Optim.oneEnemySeePlayer)
										endLevelController.enemiesAI[i].enemySight.SeeOtherGuards();
								}else{
									endLevelController.enemiesAI[i].enemySight.EnemyCanRecognizeDressedPlayer();
								}
							}else{
								endLevelController.enemiesAI[i].enemySeePlayer = false;
								endLevelController.enemiesAI[i].canListenOtherEnemy = false;	
								endLevelController.enemiesAI[i].enemySight.ResetExclamtionPoint();		
							}
						}else{
							if(distance < backVisibleDistance){
								if(playerEnemySight_Optim.enableEnemySight){
									if(!playerEnemySight_Optim.enemySeeResetEnabled){
										playerEnemySight_Optim.enemySeeResetEnabled = true;
										StartCoroutine(ResetEnemySeePlayer());
									}
									endLevelController.enemiesAI[i].enemySight.EnemyNowSeePlayer();
									endLevelController.enemiesAI[i].enemySight.SeeDeadGuards();
									endLevelController.enemiesAI[i].enemySight.EnemyNowCanHearPlayer();
									if(playerEnemySight_Optim.oneEnemySeePlayer)
										endLevelController.enemiesAI[i].enemySight.SeeOtherGuards();
								}else{
									endLevelController.enemiesAI[i].enemySight.EnemyCanRecognizeDressedPlayer();
								}
							}else{
								endLevelController.enemiesAI[i].enemySeePlayer = false;
								endLevelController.enemiesAI[i].canListenOtherEnemy = false;
								endLevelController.enemiesAI[i].enemySight.ResetExclamtionPoint();			
							}
						}
					}else{
						Debug.LogError("QUESTO è UN ERRORE NON DEVONO MAI ESSERCI GUARD NULL IN QUESTA LISTA");
					}
				}
			}
		

			yield return null;
		}
	}
	
	IEnumerator ResetEnemySeePlayer(){
		yield return new WaitForSeconds(0.25f);
		
		playerEnemySight_Optim.oneEnemySeePlayer = false;
		playerEnemySight_Optim.enemySeeResetEnabled = false;
	}
		
	/// <summary>
	/// Sends every guard with an enabled NavMeshAgent whose walking route to _point is shorter than
	/// shootEaringDistance to investigate. Because this is route length, a guard behind a wall can
	/// be out of reach even when it is close in a straight line.
	/// </summary>
	public void ManageEnemiesThatCanHearThis(Vector3 _point){
		for(int i = 0; i < endLevelController.enemiesAI.Count; i++){
			if(endLevelController.enemiesAI[i].nav.isActiveAndEnabled){
				float path = CalculatePathLength(_point, endLevelController.enemiesAI[i].nav);
				if(path < shootEaringDistance)
					endLevelController.enemiesAI[i].enemySight.EnemyGoToCheckForPlayerWrongShoot(_point);
				else{
				}
			}	
		}	
	}
	
	
	/// <summary>
	/// Same path-length test, but with a range the caller passes. When _precisePosition is false,
	/// each guard gets its own target shifted by up to ±10 units on x and z, with y unchanged.
	/// </summary>
	public void ManageEnemiesThatCanBeDistracted(Vector3 _point, float _distractionDistance, bool _precisePosition){
		for(int i = 0; i < endLevelController.enemiesAI.Count; i++){
			if(endLevelController.enemiesAI[i].nav.isActiveAndEnabled){
				float path = CalculatePathLength(_point, endLevelController.enemiesAI[i].nav);
				if(path < _distractionDistance){
					if(_precisePosition)
						endLevelController.enemiesAI[i].enemySight.EnemyGoToCheckForPlayerWrongShoot(_point);
					else
						endLevelController.enemiesAI[i].enemySight.EnemyGoToCheckForPlayerWrongShoot(new Vector3(_point.x + Random.Range(-10.0f, 10.0f), _point.y, _point.z + Random.Range(-10.0f, 10.0f)));
				}else{
				}
			}	
		}	
	}
	
	/// <summary>
	/// Same selection as ManageEnemiesThatCanBeDistracted, but calls GuardDistractedInOnePoint.
	/// </summary>
	public void ManageEnemiesThatCanBeDistractedInThisPointOnly(Vector3 _point, float _distractionDistance, bool _precisePosition){
		for(int i = 0; i < endLevelController.enemiesAI.Count; i++){
			if(endLevelController.enemiesAI[i].nav.isActiveAndEnabled){
				float path = CalculatePathLength(_point, endLevelController.enemiesAI[i].nav);
				
				if(path < _distractionDistance){
					if(_precisePosition)
						endLevelController.enemiesAI[i].enemySight.GuardDistractedInOnePoint(_point);
					else
						endLevelController.enemiesAI[i].enemySight.GuardDistractedInOnePoint(new Vector3(_point.x + Random.Range(-10.0f, 10.0f), _point.y, _point.z + Random.Range(-10.0f, 10.0f)));
				}else{
				}
			}	
		}	
	}
	
	/// <summary>
	/// Uses straight-line distance, not path length; only guards with an active agent are
	/// considered.
	/// </summary>
	public void KillGuardInRange_TeddyBear(Vector3 _point, float _killDistance){
		for(int i = 0; i < endLevelController.enemiesAI.Count; i++){
			if(endLevelController.enemiesAI[i].nav.isActiveAndEnabled && Vector3.Distance(_point, endLevelController.enemiesAI[i].transform.transform.position) < _killDistance){
				endLevelController.enemiesAI[i].enemySight.EnemyHittedByTeddyBearExplosion(_point, _killDistance);
			}
		}	
	}
	
	/// <summary>
	/// Sums straight segments from the agent's position through each path corner to targetPosition.
	/// Example: agent at the origin, corners (0,0,0), (3,0,0) and (3,0,4), target (3,0,4) gives
	/// 0+3+4+0 = 7. If the agent is disabled, CalculatePath is skipped, the path has no corners and
	/// the result is the straight-line distance.
	/// </summary>
	private float CalculatePathLength(Vector3 targetPosition, NavMeshAgent navSource){
	    // Create a path and set it based on a target position.
	    NavMeshPath path = new NavMeshPath();
		
		if(navSource.enabled)
	    	navSource.CalculatePath(targetPosition, path);
		
	    // Create an array of points which is the length of the number of corners in the path + 2.
	    Vector3[] allWayPoints = new Vector3[path.corners.Length + 2];
	
	    // The first point is the enemy's position.
	    allWayPoints[0] = navSource.transform.position;
	
	    // The last point is the target position.
	    allWayPoints[allWayPoints.Length - 1] = targetPosition;
	
	    // The points inbetween are the corners of the path.
	    for(int i = 0; i < path.corners.Length; i++)
	    {
	        allWayPoints[i + 1] = path.corners[i];
	    }
	
	    // Create a float to store the path length that is by default 0.
	    float pathLength = 0;
	
	    // Increment the path length by an amount equal to the distance between each waypoint and the next.
	    for(int i = 0; i < allWayPoints.Length - 1; i++)
	    {
	        pathLength += Vector3.Distance(allWayPoints[i], allWayPoints[i + 1]);
	    }
	
	    return pathLength;
	}
	
	/// <summary>
	/// Shows or hides every non-null enemy object without touching shootingEnemiesIsWorking, so the
	/// activation loop may change them again on its next pass.
	/// </summary>
	public void ManageEnemiesForFight(bool _active){
		for(int i = 0; i < endLevelController.enemiesInLevel.Count; i++){
			if(endLevelController.enemiesInLevel[i])
				endLevelController.enemiesInLevel[i].SetActive(_active);
		}
	}
	
	/// <summary>
	/// Setting the flag first stops both loops from reactivating hidden enemies. Hidden enemies are
	/// also passed through ResetToPatrolAtFirstWaypoint, so each enemy object must carry
	/// DoneEnemyAI.
	/// </summary>
	public void ManageEnemiesForShooting(bool _active){
		shootingEnemiesIsWorking = !_active;
		for(int i = 0; i < endLevelController.enemiesInLevel.Count; i++){
			if(endLevelController.enemiesInLevel[i]){
				endLevelController.enemiesInLevel[i].SetActive(_active);
			
				if(!_active)
					endLevelController.enemiesInLevel[i].GetComponent<DoneEnemyAI>().ResetToPatrolAtFirstWaypoint();
			}
		}
	}
	
	/// <summary>
	/// Must be called with the same index as the enemy removed from enemiesInLevel, to keep the two
	/// lists aligned.
	/// </summary>
	public void RemoveEnemyFromDistancesList(int _i){
		enemiesDistancesFromPlayer.RemoveAt(_i);
	}
}
