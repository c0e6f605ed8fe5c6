using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//Guard AI class, the main class that dicide the movement and the actual action of an enemy, based on his defined behaviour
public class DoneEnemyAI : MonoBehaviour
{
    //The actual id of the guard, very important, given by MainMenuManager based on the order they appears in the level
    public int guardID;


    public float heigthDifferenceForEnemyActivation = 3;
    public float patrolSpeed = 2f;                             // The nav mesh agent's speed when patrolling.
    public float chaseSpeed = 5f;                              // The nav mesh agent's speed when chasing.
    public float lowChaseSpeed = 2;                               // Speed used by guard to chase the last player position 
    public float highChaseSpeed = 5;                               // Speed used by guard to chase the last player position 
    public Vector2 searchSpeedRanges = new Vector2(2.5f, 4.5f);                     // Range for the nav mesh agent's speed when searching.
    private float searchingSpeed = 3f;                         // The nav mesh agent's speed when searching.
    public float goToHelpSpeed = 5f;                  // The nav mesh agent's speed when going to help.
    public Vector2 followMasterSpeedRanges = new Vector2(3, 6);                     // Range for the nav mesh agent's speed when following the master.
    private float followMasterSpeed = 3f;                         // The nav mesh agent's speed when following the master.
    public float goToDefendSpeed = 6f;                  // The nav mesh agent's speed when going to defend.

    public Vector2 patrolWaitTimeRanges = new Vector2(5f, 8f);     //  Range for random wait at waypoint
    public float patrolWaitTime = 1f;                          // How long the enemy should wait at waypoints
    public float searchWaitTime = 40f;                          // How long the enemy should search for the player.
    public float chaseWaitTime = 15f;                          // How long the enemy should stop before lost player. 
    public Transform[] patrolWayPoints;                             // An array of transforms for the patrol route.

    public float waitTimeForFindWaypointAngle = 1.5f;//To set based on body start rotation

    bool setNavForCustomSearch = true;//Should be setted only once per time
    Vector2 randomRangeForSearch = new Vector2(-5, 5); // Helps to find a personal sight nearby player. Second try to look also at sight

    bool removeFromAlertedIfDead = true;




    public float chaseStoppingDistance = 2;//When all the enemy go to the player, aim the head
    public float customStopppingDistance = 8f;

    [HideInInspector]
    public DoneEnemySight enemySight;
    [HideInInspector]
    public NavMeshAgent nav;
    [HideInInspector]
    public DoneEnemyHealth enemyHealth;
    private Transform player;
    private DonePlayerHealth playerHealth;
    private DoneLastPlayerSighting lastPlayerSighting;
    private DoneEnemyShooting enemyShooting;
    private Transform _transform;
    private float chaseTimer;
    private float searchTimer;
    private float patrolTimer;
    private int wayPointIndex;
    private int playerRandomPostionIndex = 4;




    //These are the var inherited from the DoneEnemyAnimation, to communicate with it
    private bool guardStoppedOnWaypoint;
    private DoneEnemyAnimation doneEnemyAnimation;




    //Variables that communicate with the DoneEnemySight
    private SwipeRotation playerMovementCheck;




    //These are the actual enemy action and the attack mode, the ai will decide wich on
    public EnemyActions actualEnemyAction;
    public GuardAttackMode actualGuardAttackMode;
    public GuardBeahviourMode actualGuardBeahviourMode;







    public bool enemySeePlayer;//Mark if the enemy sees the player
    public bool enemyHittedByPlayer;//Mark if the enemy is hitted by player, but doesn't see him

    bool chaseTimeCompleted;
    bool searchTimeCompleted;


    public bool canListenOtherEnemy;
    public bool addedToAllerted;//To remove it from the allerted list no one is alive at the time of the death. If no one, goes back to patrol

    private SpokenAudioController spokenAudioController;
    private GuardMainManager guardMainManager;
    public Transform slaveDestination;
    public Transform defendantDestination;
    OnScreenArrowPositionHelper onScreenArrowPositionHelper;


    public NavMeshPathStatus pathStatus;//Add status of the enemy path to show the status into an UI panel


    bool gesturesDone;


    /// <summary>
    /// Eight slots, one per movement speed, in the order patrolSpeed, chaseSpeed, lowChaseSpeed,
    /// highChaseSpeed, searchingSpeed, goToHelpSpeed, followMasterSpeed, goToDefendSpeed;
    /// StopEnemyFromMoving saves and restores by these indexes.
    /// </summary>
    float[] restoreSpeeds = new float[8];//To store the speed cause if I set them to 0 they cannot get back


    public enum EnemyActions
    {
        patrol,//No one see the player, look around
        chase,//First detection of the player, sight or hit
        search,//Last personal sight detected, look around while searching
        goToHelp,//Other enemyes see the player, go to help the other one
        followMaster,//Is the slave of a group
        goToDefendPosition,//Hold a specific position
        idleStand,
    }
    public enum GuardAttackMode
    {
        Ready,
        Shoot,
        Reload,
        Wait,
    }
    public enum GuardBeahviourMode
    {
        Unsetted,
        Master,
        Slave,
        Defefendant,
    }



    private LevelLogicManager levelLogicManager;
    public EnemySightBeahaviour enemySightBeahaviour;
    void Awake()
    {
        _transform = transform;
        enemySight = GetComponent<DoneEnemySight>();
        nav = GetComponent<NavMeshAgent>();
        doneEnemyAnimation = GetComponent<DoneEnemyAnimation>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        playerHealth = player.GetComponent<DonePlayerHealth>();
        lastPlayerSighting = GameObject.FindGameObjectWithTag("GameController").GetComponent<DoneLastPlayerSighting>();
        playerMovementCheck = player.GetComponent<SwipeRotation>();
        enemyHealth = GetComponent<DoneEnemyHealth>();
        enemyShooting = GetComponent<DoneEnemyShooting>();
        levelLogicManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelLogicManager>();
        spokenAudioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpokenAudioController>();
        guardMainManager = GameObject.FindGameObjectWithTag("GameController").GetComponent<GuardMainManager>();
        onScreenArrowPositionHelper = GameObject.FindGameObjectWithTag("GameController").GetComponent<OnScreenArrowPositionHelper>();

        actualEnemyAction = EnemyActions.patrol;


        // Per-guard random values are drawn once at Awake, e.g. a wait range of 5 to 8 gives each
        // guard a fixed wait such as 6.3 seconds for the whole level.
        patrolWaitTime = UnityEngine.Random.Range(patrolWaitTimeRanges.x, patrolWaitTimeRanges.y);
        searchingSpeed = UnityEngine.Random.Range(searchSpeedRanges.x, searchSpeedRanges.y);
        followMasterSpeed = UnityEngine.Random.Range(followMasterSpeedRanges.x, followMasterSpeedRanges.y);

        doneEnemyAnimation.Initialize(); 


        // If any later waypoint shares the first one's position, the route collapses to just
        // waypoint 0, so a looped route that repeats its start makes the guard stand at one spot.
        for (int i = 1; i < patrolWayPoints.Length; i++)
        {
            if (patrolWayPoints[0].position == patrolWayPoints[i].position)
            {
                var pippo = patrolWayPoints[0];
                patrolWayPoints = new Transform[1];
                patrolWayPoints[0] = pippo;
                break;
            }
        }

        // Starting on the last index means the first waypoint reached after the initial wait is
        // index 0, since GoToNextWaypoint wraps from the last index to 0.
        wayPointIndex = patrolWayPoints.Length - 1;
        nav.destination = patrolWayPoints[wayPointIndex].position;
        // Patrolling is called here so the guard stops and starts the waypoint wait at once
        // instead of waiting for the first Update.
        Patrolling();
    }




    public void InitializeGuard(int _guardID)
    {
        guardID = _guardID;
        onScreenArrowPositionHelper.AddGuard(this);
    }


    /// <summary>
    /// Resets the route to its last index and resumes the agent; the Patrolling call then triggers
    /// the wait before heading to waypoint 0.
    /// </summary>
    public void StartPatrolPartol_FIX()//To call on StartPatrol CoRout animation
    {
        wayPointIndex = patrolWayPoints.Length - 1;
        if (nav.isActiveAndEnabled)
        {
            nav.destination = patrolWayPoints[wayPointIndex].position;
            nav.Resume();
        }

        Patrolling();
        guardStoppedOnWaypoint = false;
    }

    /// <summary>
    /// Unsetted guards point their personal sight at the player and ask the coordinator for orders
    /// but still return chase; Slave and Defefendant keep their current action so a hit does not
    /// break formation.
    /// </summary>
    public EnemyActions EnemyDecisionAfterHit()
    {
        EnemyActions enemyActionToReturn = EnemyActions.chase;

        switch (actualGuardBeahviourMode)
        {
            case GuardBeahviourMode.Unsetted:
                enemySight.personalLastSighting = player.transform.position;

                guardMainManager.NeedOrderForEnemySeeing(this);
                break;
            case GuardBeahviourMode.Master://Go to atack
                enemyActionToReturn = EnemyActions.chase;
                break;
            case GuardBeahviourMode.Slave://I have a destination
                enemyActionToReturn = actualEnemyAction;//Go back to your enemy action

                break;
            case GuardBeahviourMode.Defefendant://Same, ready to go to defend a position
                enemyActionToReturn = actualEnemyAction;//Go back to your enemy action
                break;

        }
        return enemyActionToReturn;


    }




    /// <summary>
    /// A stunned guard always resumes in search.
    /// </summary>
    public EnemyActions EnemyDecisionAfterStunned()
    {
        EnemyActions enemyActionToReturn = EnemyActions.search;





        return enemyActionToReturn;
    }











    public void SetEnemyAction(EnemyActions _enemyActionToGo)
    {
        actualEnemyAction = _enemyActionToGo;
    }

	public void SetGuardAttackMode(GuardAttackMode _guardAttackMode)
	{
		actualGuardAttackMode = _guardAttackMode;
	}




    public void SetPersonalSightToPlayerPosition()
    {
        enemySight.personalLastSighting = player.transform.position;
    }


    //To change the moving kind and the behaviour
    public void SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind _guardMovingKind)
    {
        doneEnemyAnimation.guardMovingKind = _guardMovingKind;
    }

    /// <summary>
    /// Switching to Unsetted also clears the shared last sighting, so every other guard loses the
    /// alert, not just this one.
    /// </summary>
    public void SetGuardBehaviour(GuardBeahviourMode _guardBeahviourMode, Transform _destinationTransform = null)
    {
        actualGuardBeahviourMode = _guardBeahviourMode;

        switch (actualGuardBeahviourMode)
        {
            case GuardBeahviourMode.Unsetted://FREE: as usual, all normal
                // A dead guard keeps its idleStand action so it is not sent back to patrol.
                if (enemyHealth.guardHealthStatus != DoneEnemyHealth.GuardHealthStatus.Dead)
                {
                    actualEnemyAction = EnemyActions.patrol;
                }


                lastPlayerSighting.position = lastPlayerSighting.resetPosition;
                enemySight.personalLastSighting = lastPlayerSighting.resetPosition;
                doneEnemyAnimation.ResetTurningState();
                chaseTimer = 0;
                searchTimer = 0;
                slaveDestination = null;
                defendantDestination = null;
                break;
            case GuardBeahviourMode.Master://CHASER: Always chasing when a player is seen or heared or hitted
                actualEnemyAction = EnemyActions.chase;
                enemySight.isSuspecting = false;
                break;
            case GuardBeahviourMode.Slave://HELPER / HELP CHASE PLAYER:  Wont chase the player, only if the "master" see or know he is there
                actualEnemyAction = EnemyActions.followMaster;
                doneEnemyAnimation.guardMovingKind = DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer;
                doneEnemyAnimation.ResetTurningState();
                // A null destination keeps the previous slaveDestination; only Unsetted clears it.
                if (_destinationTransform)
                {
                    slaveDestination = _destinationTransform;
                }
                enemySight.isSuspecting = false;
                break;
            case GuardBeahviourMode.Defefendant://DEFENDER: Wont chase the player if "master" or "slave" dont see him GO TO SPECIFIC POSITION
                actualEnemyAction = EnemyActions.goToDefendPosition;
                if (_destinationTransform)
                {
                    defendantDestination = _destinationTransform;
                }
                enemySight.isSuspecting = false;
                break;
        }
    }




    //First main function that updates and decides what he should do
    public void EnemyDecision()
    {
        if (actualEnemyAction == EnemyActions.patrol)
        {
            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                // Shooting is only started from Ready, so once in Shoot the sequence is not
                // restarted every frame.
                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
            else if (lastPlayerSighting.position != lastPlayerSighting.resetPosition)
            {
                if (enemySightBeahaviour == EnemySightBeahaviour.SeeAndHear ||
                    enemySightBeahaviour == EnemySightBeahaviour.SeeHear)
                {
                    if (canListenOtherEnemy)
                    {
                        actualEnemyAction = EnemyActions.goToHelp;
                    }
                }
            }
            else if (enemySight.personalLastSighting != lastPlayerSighting.resetPosition)
            {
                if (enemySightBeahaviour == EnemySightBeahaviour.SeeAndHear ||
                    enemySightBeahaviour == EnemySightBeahaviour.SeeHear)
                {
                    if (enemySight.isEaringFootSteps)
                    {
                        enemySight.isEaringFootSteps = false;
                        // Searching counts this index down through the shared random positions,
                        // one per arrival, before doing the final look-around gesture.
                        playerRandomPostionIndex = lastPlayerSighting.maxPlayerRandomPositions;
                        SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer);
                        actualEnemyAction = EnemyActions.search;
                    }
                    else
                    {
                        if (actualGuardBeahviourMode == GuardBeahviourMode.Unsetted)
                        {
                            SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.Normal);
                        }
                        else
                        {
                            SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPersonalSight);
                        }
                        playerRandomPostionIndex = lastPlayerSighting.maxPlayerRandomPositions;
                        actualEnemyAction = EnemyActions.search;
                    }
                }
                else
                {
                    // Guards that cannot hear drop their personal sighting and stay on patrol.
                    enemySight.personalLastSighting = lastPlayerSighting.resetPosition;
                    actualEnemyAction = EnemyActions.patrol;
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.goToHelp)
        {
            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
            else
            {
                

                // Once the shared sighting is cleared there is nothing left to help with, so the
                // guard searches on its own.
                if (lastPlayerSighting.position == lastPlayerSighting.resetPosition)
                {
                    playerRandomPostionIndex = lastPlayerSighting.maxPlayerRandomPositions;
                    SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer);
                    actualEnemyAction = EnemyActions.search;
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.chase)
        {
            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
            else
            {
                // The flag is cleared right after reporting so the coordinator is told only once
                // per completed chase timer.
                if (chaseTimeCompleted)
                {
                    guardMainManager.NeedOrderForChaseCompleted(this);
                    chaseTimeCompleted = false;
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.search)
        {
            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
            else
            {
                if (searchTimeCompleted)
                {
                    guardMainManager.NeedOrderForSearchCompleted(this);
                    //The reset of sight doesn't reset only the guard sight but all what the guard have touch or listenend
                    enemySight.personalLastSighting = lastPlayerSighting.resetPosition;
                    playerRandomPostionIndex = lastPlayerSighting.maxPlayerRandomPositions;
                    searchTimeCompleted = false;
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.followMaster)
        {

            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.goToDefendPosition)
        {

            if (enemyHittedByPlayer)
            {
                enemyHittedByPlayer = false;
                actualEnemyAction = EnemyDecisionAfterHit();
            }
            else if (enemySeePlayer)
            {
                guardMainManager.NeedOrderForEnemySeeing(this);

                if (actualGuardAttackMode == GuardAttackMode.Ready)
                {
                    SetGuardAttackMode(GuardAttackMode.Shoot);
                    enemyShooting.StartShootingSequence();
                }
            }
        }
        else if (actualEnemyAction == EnemyActions.idleStand)//No decision if its dead
        {
            // idleStand is also used while dead; only an alive guard leaves it for patrol.
            if (enemyHealth.guardHealthStatus == DoneEnemyHealth.GuardHealthStatus.Alive)
            {
                actualEnemyAction = EnemyActions.patrol;
            }



        }
    }
    void Update()
    {
        // Resume is only called on an active agent, because calling it on a disabled agent is not
        // allowed by Unity.
        if (nav.isActiveAndEnabled)
        {
            nav.Resume();
        }

        // Both health and status are checked so a guard with health left but marked dead or
        // stunned stays idle with its agent off.
        if (enemyHealth.health > 0 && enemyHealth.guardHealthStatus == DoneEnemyHealth.GuardHealthStatus.Alive)
        {
            if (!nav.isActiveAndEnabled)
            {
                nav.enabled = true;
            }

            if (nav.isActiveAndEnabled)
            {
                nav.Resume();
            }

            EnemyDecision();
            switch (actualEnemyAction)
            {
                case EnemyActions.patrol:
                    Patrolling();
                    // Movement kind is forced to Normal every patrol frame, overriding any kind
                    // set by EnemyDecision for the same frame.
                    doneEnemyAnimation.guardMovingKind = DoneEnemyAnimation.GuardMovingKind.Normal;
                    break;
                case EnemyActions.chase:
                    guardStoppedOnWaypoint = false;
                    Chasing();
                    doneEnemyAnimation.guardMovingKind = DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer;
                    break;
                case EnemyActions.search:
                    guardStoppedOnWaypoint = false;
                    Searching();
                    break;
                case EnemyActions.goToHelp:
                    guardStoppedOnWaypoint = false;
                    GoToHelpGuard();
                    doneEnemyAnimation.guardMovingKind = DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPlayer;
                    break;
                case EnemyActions.followMaster:
                    guardStoppedOnWaypoint = false;
                    FollowMaster();
                    break;
                case EnemyActions.goToDefendPosition:
                    guardStoppedOnWaypoint = false;
                    DefendPosition();
                    doneEnemyAnimation.guardMovingKind = DoneEnemyAnimation.GuardMovingKind.StrafingLookAtPath;
                    break;
                case EnemyActions.idleStand:
                    guardStoppedOnWaypoint = false;
                    break;
                default:
                    break;
            }
            doneEnemyAnimation.ManageLocomotionAnimation();
        }
        else
        {
            // Not alive: the agent is stopped and disabled; it is re-enabled on the first frame
            // the guard is alive again.
            if (actualEnemyAction != EnemyActions.idleStand)
            {
                actualEnemyAction = EnemyActions.idleStand;
            }
            if (nav.isActiveAndEnabled)
            {
                nav.Stop();
                nav.enabled = false;
            }
        }

        //Remove from the allerted count once back to patrol
        if (addedToAllerted && actualEnemyAction == EnemyActions.patrol)
        {
            lastPlayerSighting.numberOfEnemyesAllerted--;
            addedToAllerted = false;
        }
    }

    /// <summary>
    /// Tells the coordinator which role was lost so it can reassign the group, then leaves the
    /// guard idle.
    /// </summary>
    public void GuardIsDeadForAI()
    {
        switch (actualGuardBeahviourMode)
        {
            case GuardBeahviourMode.Unsetted:
                break;
            case GuardBeahviourMode.Master://Go to atack
                guardMainManager.MasterCommanderIsDead(this);
                break;
            case GuardBeahviourMode.Slave://I have a destination
                guardMainManager.SlaveIsDead(this);
                break;
            case GuardBeahviourMode.Defefendant://Same, ready to go to defend a position
                guardMainManager.DefendantIsDead(this);
                break;
        }

        actualEnemyAction = EnemyActions.idleStand;


        if (nav.isActiveAndEnabled)
        {
            nav.Stop();
        }
    }

    void Shooting()
    {
        nav.destination = enemySight.personalLastSighting;
    }

    /// <summary>
    /// A destination equal to the reset position is treated as having no destination and counts as
    /// arrived.
    /// </summary>
    void Patrolling()
    {
        // Set the enemy's speed to patrol speed.
        nav.speed = patrolSpeed;

        // If near the next waypoint or there is no destination...
        if (nav.destination == lastPlayerSighting.resetPosition || AgentDone())
            if (!guardStoppedOnWaypoint)//just once
            {
                guardStoppedOnWaypoint = true;

                nav.Stop();
                StartCoroutine(WaitForNextWaypoint());

                StartCoroutine(TurnToWaypointDirection());
            }
    }

    private IEnumerator WaitForNextWaypoint()
    {
        yield return new WaitForSeconds(patrolWaitTime);
        // If the guard left patrol during the wait, it does not advance the route, so it resumes
        // at the same waypoint later.
        if (actualEnemyAction == EnemyActions.patrol)
        {
            GoToNextWaypoint();
        }

    }


    private void GoToNextWaypoint()
    {
        // Increment the waypoint index, if it's the last waypoint go back to the start.
        if (wayPointIndex == patrolWayPoints.Length - 1)
            wayPointIndex = 0;
        else
            wayPointIndex++;


        patrolTimer = 0f;
        guardStoppedOnWaypoint = false;

        // Set the destination to the waypoint.
        nav.destination = patrolWayPoints[wayPointIndex].position;
        nav.Resume();
    }


    /// <summary>
    /// Skips a frame first, then turns toward the current waypoint each frame until the guard
    /// leaves it.
    /// </summary>
    private IEnumerator TurnToWaypointDirection()//Added to turn guard among waypoint idle animatin
    {
        yield return null;
        while (guardStoppedOnWaypoint)
        {
            yield return null;
            doneEnemyAnimation.LookWaypointForward(patrolWayPoints[wayPointIndex]);
        }
    }

 

    /// <summary>
    /// Without sight the chase timer runs and the guard closes in tight; with sight it holds back
    /// at 4.5 units to shoot.
    /// </summary>
    void Chasing()
    {
        if (!enemySeePlayer)
        {
            chaseTimer += Time.deltaTime;
            nav.stoppingDistance = 0.8f;
        }
        else
        {
            nav.stoppingDistance = 4.5f;
        }
        nav.speed = chaseSpeed;


            // With no shared sighting the guard uses its own, or picks a random point near the
            // player if it has none.
            if (lastPlayerSighting.position == lastPlayerSighting.resetPosition)
            {
                if (enemySight.personalLastSighting != lastPlayerSighting.resetPosition)
                {

                    nav.destination = enemySight.personalLastSighting;
                }
                else
                {
                    SetRandomPersonalSightAroundPlayer();
                }

            }
            else if (Mathf.Abs(_transform.position.y - player.transform.position.y) > 2)
            {
                nav.destination = new Vector3(lastPlayerSighting.position.x, _transform.position.y, lastPlayerSighting.position.z);

                nav.stoppingDistance = customStopppingDistance;

                pathStatus = nav.pathStatus;
            }
            else
            {

                nav.destination = lastPlayerSighting.position;
            }

            // E.g. with chaseWaitTime 15 the guard reports a finished chase after 15 seconds in
            // total without seeing the player.
            if (chaseTimer >= chaseWaitTime)
            {
                chaseTimeCompleted = true;
                chaseTimer = 0f;
            }
    }


    void Searching()
    {
        nav.speed = searchingSpeed;

        if (enemySight.personalLastSighting == lastPlayerSighting.resetPosition)
        {//Try to look also around position, it worked some way
            SetRandomPersonalSightAroundPlayer();
        }
        // Each arrival moves to the next shared random position, skipping slots that hold the
        // reset value; the index reaches -1 and then the guard looks around.
        if (nav.remainingDistance <= nav.stoppingDistance)
        {
            if (playerRandomPostionIndex >= 0)
            {
                if (lastPlayerSighting.playerRandomPositions[playerRandomPostionIndex] != lastPlayerSighting.resetPosition)
                    enemySight.personalLastSighting = lastPlayerSighting.playerRandomPositions[playerRandomPostionIndex];
                playerRandomPostionIndex--;
            }
            else
            {
                doneEnemyAnimation.GuardLookAt(enemySight.personalLastSighting);
                //Gesture PickFromTheGround
                if (!gesturesDone)
                {
                    gesturesDone = true;
                    doneEnemyAnimation.SetGuardGesturesAnimation(doneEnemyAnimation.animationGesturesID_PickFromGroundAndDontKnow);
                }

            }







        }
        searchTimer += Time.deltaTime;

        if (searchTimer > searchWaitTime)
        {
            gesturesDone = false;
            searchTimeCompleted = true;
            searchTimer = 0f;

            if (enemySight.enemyDistracted)
            {
                enemySight.enemyDistracted = false;
            }
            enemySight.isSuspecting = false;


        }
        else
        {
            // In the second half of the search the guard walks back toward its current waypoint;
            // e.g. with 40 seconds, from 20 seconds on.
            if (searchTimer > (searchWaitTime / 2))
            {
                nav.destination = patrolWayPoints[wayPointIndex].position;
            }
            else
            {
                nav.destination = enemySight.personalLastSighting;
            }
        }
    }


    /// <summary>
    /// Each axis gets a random offset of -5 to 5 plus 5, so the point lies 0 to 10 units from the
    /// player on x and z, never on the negative side.
    /// </summary>
    public void SetRandomPersonalSightAroundPlayer()
    {
        enemySight.personalLastSighting = new Vector3(player.transform.position.x +
                                                      UnityEngine.Random.Range(randomRangeForSearch.x,
                                                          randomRangeForSearch.y) + 5,
                                                      player.transform.position.y,
                                                      player.transform.position.z +
                                                      UnityEngine.Random.Range(randomRangeForSearch.x,
                                                          randomRangeForSearch.y) + 5);
    }


    public void GoToHelpGuard()
    {
        //NavMeshAgent
        nav.stoppingDistance = 0.8f;
        nav.speed = goToHelpSpeed;
        nav.destination = lastPlayerSighting.position;
    }

    public void FollowMaster()
    {
        //NavMeshAgent
        nav.stoppingDistance = 0.8f;
        nav.speed = followMasterSpeed;
        if (slaveDestination)
        {
            nav.destination = slaveDestination.position;
        }
    }

    public void DefendPosition()
    {
        //NavMeshAgent
        nav.stoppingDistance = 0.8f;
        nav.speed = goToDefendSpeed;
        // Stops once at the defend spot; defendantDestination must be set before this runs or it
        // fails on null.
        if (AgentDone())
        {
            nav.Stop();
        }
        else
        {
            nav.destination = defendantDestination.position;
            nav.Resume();
        }
    }

    public bool CheckIfAgentIsDone()
    {
        return AgentDone();
    }


    protected bool AgentDone()
    {
        return !nav.pathPending && AgentStopping();
    }

    protected bool AgentStopping()
    {
        return nav.remainingDistance <= nav.stoppingDistance;
    }




    /// <summary>
    /// Teleports the guard to waypoint 0 and clears the shared sighting, so other guards also lose
    /// the alert.
    /// </summary>
    public void ResetToPatrolAtFirstWaypoint()
    {
        //Reset sight
        lastPlayerSighting.position = lastPlayerSighting.resetPosition;
        enemySight.personalLastSighting = lastPlayerSighting.resetPosition;

        // Set true so a later chase reports completion straight away.
        chaseTimeCompleted = true;
        chaseTimer = 0;



        _transform.position = patrolWayPoints[0].position;
        SetEnemyAction(EnemyActions.patrol);
        SetGuardAttackMode(GuardAttackMode.Ready);
        SetGuardBehaviour(GuardBeahviourMode.Unsetted);
        SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.Normal);
    }




    //Add possibility to stop enemy from moving by setting speed at 0

    bool restoreSpeedsSaved;
    /// <summary>
    /// Freezes the guard by zeroing every movement speed rather than disabling the agent, so Update
    /// keeps running decisions while nothing moves.
    /// </summary>
    public void StopEnemyFromMoving(bool _stop)
    {
        // Calling stop twice in a row keeps the speeds saved by the first call.
        if (_stop && !restoreSpeedsSaved)
        {
            restoreSpeeds = new float[8];

            restoreSpeeds[0] = patrolSpeed;
            restoreSpeeds[1] = chaseSpeed;
            restoreSpeeds[2] = lowChaseSpeed;
            restoreSpeeds[3] = highChaseSpeed;
            restoreSpeeds[4] = searchingSpeed;
            restoreSpeeds[5] = goToHelpSpeed;
            restoreSpeeds[6] = followMasterSpeed;
            restoreSpeeds[7] = goToDefendSpeed;



            patrolSpeed = 0;
            chaseSpeed = 0;
            lowChaseSpeed = 0;
            highChaseSpeed = 0;
            searchingSpeed = 0;
            goToHelpSpeed = 0;
            followMasterSpeed = 0;
            goToDefendSpeed = 0;


            restoreSpeedsSaved = true;
        }
        else if (!_stop)
        {
            // A restore without a prior stop does nothing, so calling it twice or out of order
            // leaves speeds untouched.
            if (restoreSpeedsSaved)
            {
                patrolSpeed = restoreSpeeds[0];
                chaseSpeed = restoreSpeeds[1];
                lowChaseSpeed = restoreSpeeds[2];
                highChaseSpeed = restoreSpeeds[3];
                searchingSpeed = restoreSpeeds[4];
                goToHelpSpeed = restoreSpeeds[5];
                followMasterSpeed = restoreSpeeds[6];
                goToDefendSpeed = restoreSpeeds[7];


                restoreSpeedsSaved = false;
            }
        }
    }

    bool yetAddedDeadBodyWaypoint;
    /// <summary>
    /// Adds the body's position as one extra waypoint at the end of the route, only the first time;
    /// the new waypoint is a copy of waypoint 0's object.
    /// </summary>
    public void AddDeadBodyWaypoint(Transform _deadBodyTransform)
    {
        if (!yetAddedDeadBodyWaypoint)
        {
            int index = 0;
            int waypointsLength = patrolWayPoints.Length;

            var newArrayPatrolTransform = new Transform[waypointsLength + 1];


            for (int i = 0; i < patrolWayPoints.Length; i++)
            {
                newArrayPatrolTransform[i] = patrolWayPoints[i];
                index++;
            }

            GameObject newWaypoint = Instantiate(newArrayPatrolTransform[0].gameObject, _deadBodyTransform.position,
                _deadBodyTransform.rotation) as GameObject;
            newWaypoint.name = "Waypoint_0" + (index + 1) + "_AddedForDeadBodyFound";
            newWaypoint.transform.parent = _transform.root;

            newArrayPatrolTransform[index] = newWaypoint.transform;

            patrolWayPoints = new Transform[newArrayPatrolTransform.Length];
            for (int i = 0; i < newArrayPatrolTransform.Length; i++)
            {
                patrolWayPoints[i] = newArrayPatrolTransform[i];
            }

            // Restarts the route from the first waypoint.
            wayPointIndex = 0;
        }
    }

    /// <summary>
    /// Full reset to patrol, including leaving the alerted list flag without decrementing the
    /// shared alert count.
    /// </summary>
    public void ResetAllVariables()
    {
        enemySeePlayer = false;
        enemyHittedByPlayer = false;
        chaseTimeCompleted = false;
        searchTimeCompleted = false;
        canListenOtherEnemy = false;
        addedToAllerted = false;
        enemySight.ResetAllVariablesForDead();


        //Enemy back to normal status
        SetEnemyAction(EnemyActions.patrol);
        SetGuardAttackMode(GuardAttackMode.Ready);
        SetGuardBehaviour(GuardBeahviourMode.Unsetted);
        SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.Normal);
    }


    //To reset kind @ and to resume play on main game manager
    public void ResetAllVariablesForBackToLife()
    {
        enemySeePlayer = false;
        enemyHittedByPlayer = false;
        chaseTimeCompleted = false;
        searchTimeCompleted = false;
        canListenOtherEnemy = false;
        enemySight.ResetAllVariablesForDead();


        //Enemy back to normal status
        SetGuardAttackMode(GuardAttackMode.Ready);
        SetGuardBehaviour(GuardBeahviourMode.Unsetted);
        SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.Normal);

        // Set after SetGuardBehaviour, which would otherwise leave it on patrol.
        SetEnemyAction(EnemyActions.search);

        SetGuardAttackMode(GuardAttackMode.Ready);
    }


    // The brain-host chip's tap on this guard: the player sees through it and drives it until the
    // release button's ExitBrainHost state gives the controls back.
    void EnableBrainVisionOnThis()
    {
        player.GetComponent<AnimationControllerAndSync>().EnableEnemyBrainVision();
        player.GetComponent<TakeControlOfGuardManager>().TakeControlOfGuard(this);
    }


    //To reset kind @ and to resume play on main game manager
    public void ResetAllVariablesForBackFromBrainHost()
    {
        enemySeePlayer = false;
        enemyHittedByPlayer = false;
        chaseTimeCompleted = false;
        searchTimeCompleted = false;
        canListenOtherEnemy = false;
        enemySight.ResetAllVariablesForDead();


        //Enemy back to normal status
        SetGuardAttackMode(GuardAttackMode.Ready);
        SetGuardBehaviour(GuardBeahviourMode.Unsetted);
        SetGuardMovementKind(DoneEnemyAnimation.GuardMovingKind.Normal);

        SetEnemyAction(EnemyActions.search);
    }
}
