/*
 * Keeps lists of guards, shooting enemies and sniper bosses whose colliders are inside this
 * object's trigger sphere, and uses those lists to send guards to check a point. OnTriggerEnter
 * and OnTriggerExit keep the lists current while the collector is enabled, and Disable stops that.
 * Start or outside callers begin one of several coroutines: a single random scatter after a shot,
 * a one-frame trap check, or lures that repeat every 0.25 s or 0.5 s. The repeating explosive lure
 * keeps only guards whose NavMesh path, measured by the static CalculatePathLength, is short
 * enough.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StealthEnemyCollector : MonoBehaviour
{
	private CreateItemManager createItemManager;	
	/// <summary>
	/// Filled only by OnTriggerEnter and emptied by OnTriggerExit or Disable; every distraction
	/// routine reads it.
	/// </summary>
	public List<DoneEnemySight> enemiesList = new List<DoneEnemySight>();
	public List<ShootingEnemy_Health> shootingEnemiesList = new List<ShootingEnemy_Health>();
	public List<SniperBossController> bossList = new List<SniperBossController>();
	private SphereCollider sphereCollider;
	/// <summary>
	/// Set to false by Disable; after that, trigger events no longer change any list.
	/// </summary>
	private bool collectorEnabled = true;
	public bool shootCollector;
	public bool throwMeleeEnemyCollector;
	public float defaultSphereRadius = 10;
	/// <summary>
	/// Rebuilt from enemiesList on every call to the Manage methods, holding one DoneEnemyAI per
	/// listed guard.
	/// </summary>
	private List<DoneEnemyAI> collectedEnemyAI = new List<DoneEnemyAI>();
	
	/// <summary>
	/// Set by ExplosiveDonaldDistractEnemiesAround, together with isAPrecisePoint, and read on
	/// every tick of its repeating coroutine.
	/// </summary>
	float actualDistractionDistance;
	bool isAPrecisePoint;
	
	void Start()
	{
		// Stops physics contacts between layer 27 and each listed layer; these calls leave layers
		// not listed here as they were.
		Physics.IgnoreLayerCollision(0, 27);
		Physics.IgnoreLayerCollision(1, 27);
		Physics.IgnoreLayerCollision(2, 27);
		Physics.IgnoreLayerCollision(4, 27);
		Physics.IgnoreLayerCollision(8, 27);
		Physics.IgnoreLayerCollision(10, 27);
		Physics.IgnoreLayerCollision(11, 27);
		Physics.IgnoreLayerCollision(13, 27);
		Physics.IgnoreLayerCollision(14, 27);
		Physics.IgnoreLayerCollision(15, 27);
		Physics.IgnoreLayerCollision(16, 27);
		Physics.IgnoreLayerCollision(17, 27);
		Physics.IgnoreLayerCollision(18, 27);
		Physics.IgnoreLayerCollision(19, 27);
		Physics.IgnoreLayerCollision(20, 27);
		Physics.IgnoreLayerCollision(21, 27);
		Physics.IgnoreLayerCollision(22, 27);		
		Physics.IgnoreLayerCollision(23, 27);
		Physics.IgnoreLayerCollision(24, 27);
		Physics.IgnoreLayerCollision(25, 27);
		Physics.IgnoreLayerCollision(26, 27);
		
		sphereCollider = GetComponent<SphereCollider>();
		
		// A shot collector distracts once and then destroys itself.
		if(shootCollector) StartCoroutine(DistractEnemiesWithShoot());
	}

	void OnTriggerEnter(Collider other)
	{    
		if(collectorEnabled)
		{
			// One object may carry both DoneEnemySight and SniperBossController, and it is then
			// added to both lists.
			if(other.GetComponent<Collider>().tag == "Enemy")
			{
				if(other.GetComponent<Collider>().gameObject.GetComponent<DoneEnemySight>()){
					enemiesList.Add(other.GetComponent<Collider>().gameObject.GetComponent<DoneEnemySight>());
				}
				
				if(other.GetComponent<Collider>().gameObject.GetComponent<SniperBossController>()){
					bossList.Add(other.GetComponent<Collider>().gameObject.GetComponent<SniperBossController>());
				}
				
			}
			
			if(other.GetComponent<Collider>().tag == "ShootingEnemy")
			{
				if(other.GetComponent<Collider>().gameObject.GetComponent<ShootingEnemy_Health>()){
					shootingEnemiesList.Add(other.GetComponent<Collider>().gameObject.GetComponent<ShootingEnemy_Health>());
				}
				
			}
		}
		
	}

	void OnTriggerExit (Collider other)
	{
		if(collectorEnabled)
		{
			if(other.GetComponent<Collider>().tag == "Enemy")
			{
				// Each list is scanned for the leaving object's own component of that type, and a
				// match is removed by index.
				for(int i = 0; i < enemiesList.Count; i++){
					if(enemiesList[i] == other.GetComponent<Collider>().gameObject.GetComponent<DoneEnemySight>() ){
						enemiesList.RemoveAt(i);
					}
					
				}
				
				
				for(int i = 0; i < bossList.Count; i++){
					if(bossList[i] == other.GetComponent<Collider>().gameObject.GetComponent<SniperBossController>() ){
						bossList.RemoveAt(i);
					}
					
				}
				
			}
			
			if(other.GetComponent<Collider>().tag == "ShootingEnemy")
			{
				for(int i = 0; i < shootingEnemiesList.Count; i++){
					if(shootingEnemiesList[i] == other.GetComponent<Collider>().gameObject.GetComponent<ShootingEnemy_Health>() ){
						shootingEnemiesList.RemoveAt(i);
					}
					
				}
				
			}
		}
	}
	
	/// <summary>
	/// Only enemiesList is emptied; shootingEnemiesList and bossList keep their entries, but no
	/// later trigger event can change them.
	/// </summary>
	public void Disable()
	{	//clear the list and disable the collider
		collectorEnabled = false;
		enemiesList.Clear();
		GetComponent<Collider>().enabled = false;
	}
	
	/// <summary>
	/// A larger radius lets the trigger report more guards; the coroutine then waits a frame before
	/// reading the list.
	/// </summary>
	public void DistractEnemiesAroundThis(float _radius)
	{
		sphereCollider.radius = _radius;
		StartCoroutine(DistractEnemiesWithTrap());
	}
	
	public void TeddyDistractEnemiesAround()
	{
		StartCoroutine(TeddyContinuousDistraction());
	}
	
	
	IEnumerator DistractEnemiesWithShoot()
	{
		// The one-second wait lets physics run OnTriggerEnter for guards already inside the new
		// sphere before the list is read.
		yield return new WaitForSeconds(1);
		
		for(int i = 0; i < enemiesList.Count; i++){
			// Each guard gets its own random target within 10 units of this object on x and z,
			// raised 1.5 units.
			enemiesList[i].GetComponent<DoneEnemySight>().EnemyGoToCheckForPlayerWrongShoot(new Vector3(transform.position.x + Random.Range(-10f, 10f), transform.position.y + 1.5f, transform.position.z + Random.Range (-10f, 10f)));
			
		}
		
		Disable();
		Destroy(gameObject);
	}
	
	IEnumerator DistractEnemiesWithTrap()
	{
		yield return null;
		
		for(int i = 0; i < enemiesList.Count; i++){
			DoneEnemySight thisEnemySight = enemiesList[i].GetComponent<DoneEnemySight>();
			// Only guards whose personal last sighting still equals the shared reset position are
			// sent, so a guard already following a sighting keeps it.
			if(thisEnemySight.personalLastSighting == thisEnemySight.lastPlayerSighting.resetPosition)
				thisEnemySight.EnemyGoToCheckForPlayerWrongShoot(new Vector3(transform.position.x, transform.position.y, transform.position.z));

		}
		
	}
	
	IEnumerator TeddyContinuousDistraction(){
		// Repeats every 0.25 s with no exit; it ends only when this object is destroyed or
		// deactivated.
		while(true)
		{
			yield return new WaitForSeconds(0.25f);
			
			for(int i = 0; i < enemiesList.Count; i++){
				DoneEnemySight thisEnemySight = enemiesList[i].GetComponent<DoneEnemySight>();
				thisEnemySight.EnemyGoToCheckForPlayerWrongShoot(new Vector3(transform.position.x, transform.position.y, transform.position.z));
				
			}
			
		}
	}
	
	public void ExplosiveDonaldDistractEnemiesAround(float _distractionDistance, bool _precisePosition)
	{
		actualDistractionDistance = _distractionDistance;
		isAPrecisePoint = _precisePosition;
		StartCoroutine(ExplosiveDonaldContinuousDistraction());
		
	}
	IEnumerator ExplosiveDonaldContinuousDistraction()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.5f);
			// Reads the collector's position at each tick, so the lure moves with this object.
			ManageEnemiesThatCanBeDistractedAndCheckOnlyInThatPoint(transform.position, actualDistractionDistance, isAPrecisePoint);
		}
	}
	
	/// <summary>
	/// Guards with an inactive NavMeshAgent are skipped. A guard is sent only when its path length
	/// is strictly below _distractionDistance: with a limit of 20, a path of 19.9 qualifies and one
	/// of 20 does not. When _precisePosition is false, each guard gets its own random offset of up
	/// to 10 units on x and z, with y unchanged.
	/// </summary>
	public void ManageEnemiesThatCanBeDistracted(Vector3 _point, float _distractionDistance, bool _precisePosition)
	{
		collectedEnemyAI = new List<DoneEnemyAI>();
		for(int j = 0; j < enemiesList.Count; j++){
			collectedEnemyAI.Add(enemiesList[j].GetComponent<DoneEnemyAI>());
		}
		
		for(int i  = 0; i < collectedEnemyAI.Count; i++)
		{
			if(collectedEnemyAI[i].nav.isActiveAndEnabled)
			{
				//Check for distance
				float distance = CalculatePathLength(_point, collectedEnemyAI[i].nav);
				if(distance < _distractionDistance){
					if(_precisePosition)
					 	collectedEnemyAI[i].enemySight.EnemyGoToCheckForPlayerWrongShoot(_point);
					else
						collectedEnemyAI[i].enemySight.EnemyGoToCheckForPlayerWrongShoot(new Vector3(_point.x + Random.Range(-10f, 10f), _point.y, _point.z + Random.Range(-10f, 10f)));
				}
			}
		}
		
		
		
	}
	
	/// <summary>
	/// Filters guards the same way as ManageEnemiesThatCanBeDistracted, but calls
	/// GuardDistractedInOnePoint instead of EnemyGoToCheckForPlayerWrongShoot.
	/// </summary>
	public void ManageEnemiesThatCanBeDistractedAndCheckOnlyInThatPoint(Vector3 _point, float _distractionDistance, bool _precisePosition)
	{
		collectedEnemyAI = new List<DoneEnemyAI>();
		for(int j = 0; j < enemiesList.Count; j++){
			collectedEnemyAI.Add(enemiesList[j].GetComponent<DoneEnemyAI>());
		}
		
		for(int i  = 0; i < collectedEnemyAI.Count; i++)
		{
			if(collectedEnemyAI[i].nav.isActiveAndEnabled)
			{
				//Check for distance
				float distance = CalculatePathLength(_point, collectedEnemyAI[i].nav);

				if(distance < _distractionDistance){
					
					if(_precisePosition)
					 	collectedEnemyAI[i].enemySight.GuardDistractedInOnePoint(_point);
					else
						collectedEnemyAI[i].enemySight.GuardDistractedInOnePoint(new Vector3(_point.x + Random.Range(-10f, 10f), _point.y, _point.z + Random.Range(-10f, 10f)));
				}
			}
		}
		
		
		
	}
	
	
	
	/// <summary>
	/// Sums straight segments from the agent's position, through the path corners, to the target.
	/// If the agent is disabled or no path is found, corners is empty and the result is the
	/// straight distance: an agent at (0,0,0) and a target at (3,0,4) give 5. When the corners
	/// already start at the agent and end at the target, the two added end points only add
	/// zero-length segments.
	/// </summary>
	public static float CalculatePathLength( Vector3 targetPosition, NavMeshAgent navSource) {
		var path = new NavMeshPath();
		if (navSource.enabled)navSource.CalculatePath( targetPosition, path ); //IF is enabled, calculate
		
	    // The two extra slots hold the agent position at index 0 and the target at the last index.
	    Vector3[] allWayPoints = new Vector3[path.corners.Length + 2];
	 
	    allWayPoints[0] = navSource.transform.position;
	    allWayPoints[allWayPoints.Length - 1] = targetPosition;
	 
	    for( int i = 0; i < path.corners.Length; i++) {
	        allWayPoints[i + 1] = path.corners[i];
	    }
	 
	    float pathLength = 0;
	 
	    for( int i = 0; i < allWayPoints.Length - 1; i++) {
	        pathLength += Vector3.Distance( allWayPoints[i], allWayPoints[i + 1]);
	    }
	 	return pathLength;
	}
}
