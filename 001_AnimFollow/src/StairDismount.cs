/*
 * Runs one touch-driven fight against this enemy character, with fists or a chosen weapon. When
 * not working alone, Start reads both health values from scene controllers and fills the energy
 * bars, then either waits for a weapon choice (stealth fights) or opens with the enemy's frontal
 * attack. SwipeHappened turns each player swipe into a hit, a block, a counter, a switch to
 * defense or the start of the finishing phase, while Update handles taps on the body during that
 * phase and an idle timer that makes the enemy attack on its own. StartFrontalAttack, StartAttack,
 * AttackController and CounterAttackController form the enemy attack cycle, which slows game time
 * and shows a swipe direction to match. Shared bool flags such as isAttacking, isDefending,
 * finishHimEnabled, lastHitForEndFight and fightIsEnded decide which branch the next swipe or tap
 * takes, and every EndFightScene call here comes from FightEnded or FightEndedForPlayerDead.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Needs an Animator, Rigidbody, Collider and RagdollHelper on the same object, since Start and the
/// finishing code fetch them with GetComponent.
/// </summary>
public class StairDismount : MonoBehaviour
{


    /// <summary>
    /// Order matters: the controllers must be found before the health values are read from them,
    /// and the weapon controller must receive this instance before it is asked to show the
    /// selection or set the fist weapon.
    /// </summary>
    void Start()
    {
 
        smoothFightCamera = fightCamera.GetComponent<SmoothFightCamera>();
        healthBloodOnSceen = fightCamera.GetComponent<HealthBloodOnSceen>();

        anim = GetComponent<Animator>();
        // The body starts as a live physics object; finishing taps later make it kinematic and
        // turn this collider off.
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Collider>().enabled = true;

        // With root motion off, animation root movement is not applied to the transform.
        anim.applyRootMotion = false;

        // Float Range includes both ends, so in Cleaninig fights the enemy waits between 5 and 10
        // idle seconds before attacking on its own; see Update.
        waitTimeIfPlayerDontMove = Random.Range(minTimeToWaitPlayer, maxTimeToWaitPlayer);
        // Integer Range excludes its upper end: with the defaults 2 and 6 the player may land 2 to
        // 5 hits before the enemy defends.
        maxHitToDefendPosition = Random.Range(minHitToDefend, maxHitToDefend);

        // With workAlone left true no controllers are looked up and no fight is set up;
        // AttackController still runs but stays idle, because isAttacking is set only by
        // StartAttack, which is reached only from StartFrontalAttack.
        if (workAlone == false)
        {
            // Requires objects tagged GameController and Player that carry these components.
            fightWeaponController = GameObject.FindGameObjectWithTag("GameController").GetComponent<FightWeaponController>();
            fightSceneMainController = GameObject.FindGameObjectWithTag("GameController").GetComponent<FightSceneMainController>();
            spokenAudioController = GameObject.FindGameObjectWithTag("GameController").GetComponent<SpokenAudioController>();
            donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();

            // The healths are copied into local floats; damage in this fight changes only these
            // values, which the end-of-fight coroutines pass to EndFightScene.
            fightPlayerHealth = donePlayerHealth.health;
            fightEnemyHealth = fightSceneMainController.actualDoneEnemyHealth.health;

            playerEnergyBar.SetValueCurrent((int)fightPlayerHealth);
            enemyEnergyBar.SetValueCurrent((int)fightEnemyHealth);

            // Stealth fights block swipes until WeaponSelected clears waitForWeaponSelection and
            // starts the round timer; other fights arm fists, strike first and start their round
            // timer at once.
            if (fightSceneMainController.actualFightKind == FightSceneMainController.FightKind.Stealth)
            {
                waitForWeaponSelection = true;
                smoothFightCamera.ChangeRotationParameter(cameraStealthRotation);
           
                fightWeaponController.SetStairDismountForThisFight(this);
                fightWeaponController.ShowWeaponSelection(true);
            }
            else
            {
                waitForWeaponSelection = false;

                fightWeaponController.SetStairDismountForThisFight(this);
                fightWeaponController.SetFistFightWeapon();
                StartCoroutine(StartFrontalAttack("FrontalFightStart"));
                StartCoroutine(FightTimerController(fightSceneMainController.fightRoundMaxTime));
            }
        }
        StartCoroutine(AttackController());


        // Collected once at the end of Start; ChangeAudioSourcePitch only retunes these sources,
        // so sources created later keep their own pitch.
        audioSources = (AudioSource[])FindObjectsOfType(typeof(AudioSource));
        
    }

    /// <summary>
    /// forceToAdd and upForceToAdd shape the push on the tapped body part in the finishing phase:
    /// ray direction times forceToAdd plus straight up times upForceToAdd, applied as a velocity
    /// change.
    /// </summary>
    public float forceToAdd = 2;
    public float upForceToAdd = 2;
    public float impactTime = 0.25f;
    /// <summary>
    /// Set to the tap time plus 0.25 seconds; Update keeps pushing impactTarget every frame until
    /// Time.time passes it.
    /// </summary>
    private float impactEndTime;
    private Rigidbody impactTarget;
    private Vector3 impact;
    private Animator anim;
    #region Swipe
    /// <summary>
    /// Swipe names are compared with the string given to SwipeHappened and also pulsed as Animator
    /// bool names, so they must match both the input side and the Animator parameters.
    /// </summary>
    public string swipeUp_ID = "SwipeUp";
    /// <summary>
    /// The int IDs follow the switch in CounterAttackController: 0 Up, 1 Down, 2 Left, 3 Right, 4
    /// UpLeft, 5 UpRight, 6 DownLeft, 7 DownRight.
    /// </summary>
    private int swipeUp_intID;
    public string swipeDown_ID = "SwipeDown";
    private int swipeDown_intID = 1;
    public string swipeLeft_ID = "SwipeLeft";
    private int swipeLeft_intID = 2;
    public string swipeRight_ID = "SwipeRight";
    private int swipeRight_intID = 3;
    public string swipeUpLeft_ID = "SwipeUpLeft";
    private int swipeUpLeft_intID = 4;
    public string swipeUpRight_ID = "SwipeUpRight";
    private int swipeUpRight_intID = 5;
    public string swipeDownLeft_ID = "SwipeDownLeft";
    private int swipeDownLeft_intID = 6;
    public string swipeDownRight_ID = "SwipeDownRight";
    private int swipeDownRight_intID = 7;
    #endregion
    #region CounterSwipe
    /// <summary>
    /// Direction the player must swipe to counter, picked in CounterAttackController; the int
    /// drives the on-screen arrow and the string is compared in SwipeHappened.
    /// </summary>
    private int currentCounterSwipeDirection_intID;
    private string currentCounterSwipeDirection_stringID = string.Empty;
    #endregion

    public int score;
    public GameObject scoreTextTemplate;


    public Camera fightCamera;
    private SmoothFightCamera smoothFightCamera;
    private HealthBloodOnSceen healthBloodOnSceen;
    public float cameraStealthRotation = 0;
    public float cameraFrontRotation = 165;
    public float fightEndedCameraHeight = 2;

    private DonePlayerHealth donePlayerHealth;
    public EnergyBar playerEnergyBar;
    public EnergyBar enemyEnergyBar;


    public float fightPlayerHealth = 100;
    public float fightEnemyHealth = 100;

    /// <summary>
    /// ID 2 is the fists case in WeaponSelected, where no weapon prefab is loaded.
    /// </summary>
    private int selectedWeaponID = 2;
    /// <summary>
    /// Base stun time reported to EndFightScene; each landed hit adds to additionalHitStunTime on
    /// top of it.
    /// </summary>
    private float selectedWeaponStunTime = 15;

    private bool weaponIsThrowed;
    private GameObject currentSelectedFightWeapon;

    private float additionalHitStunTime;

    /// <summary>
    /// Scales only the player's damage to the enemy: the default 20 becomes 5 per normal hit and 10
    /// per counter hit, so 100 enemy health takes 20 normal hits.
    /// </summary>
    private float damageMultiplier = 0.25f;

    private int currentPlayerToEnemyDamageAmount = 20;
    /// <summary>
    /// Enemy damage to the player is not scaled: with the defaults the opening frontal hit costs 20
    /// and a wrong counter swipe costs 5.
    /// </summary>
    public int currentEnemyToPlayerFrontalHitDamageAmount = 20;
    public int currentEnemyToPlayerDamageAmount = 5;

    /// <summary>
    /// Hits allowed before the enemy defends; rolled in Start and again each time StartAttack
    /// begins an attack, and compared with hitCounter.
    /// </summary>
    private int maxHitToDefendPosition = 2;
    public int minHitToDefend = 2;
    public int maxHitToDefend = 6;

    /// <summary>
    /// Overwritten in StartFrontalAttack with a random value from the main controller before
    /// StartAttack waits on it.
    /// </summary>
    private float waitTimeForAttackAfterDefende = 4;

    private int attackTypeID = 1;
    public int attackTypeCount = 1;
    /// <summary>
    /// Indexed with attackTypeCount when a counter picks its follow-up animation, so it needs at
    /// least attackTypeCount + 1 entries.
    /// </summary>
    public int[] attackAnimCount = new int[0];


    private bool killEnemyWithLastHit;

    private bool lastHitIsDone;


    #region HitAndMove
    /// <summary>
    /// Counts hits since the last attack began; reset in StartAttack, while totalHitCounter only
    /// grows.
    /// </summary>
    private int hitCounter;

    private int totalHitCounter;
    #endregion

    private bool isDefending;
    private bool isAttacking;
    private int currentAttack;

    /// <summary>
    /// This class only ever clears canCounterAttack; a swipe counts as a counter only while it is
    /// true.
    /// </summary>
    public bool canCounterAttack;
    public bool hasCounterAttacked;

    /// <summary>
    /// Switches Update from recording hit points to finishing taps, and makes SwipeHappened skip
    /// the normal fight branch.
    /// </summary>
    private bool finishHimEnabled;
   
    private float finishHimWaitTime = 5;
    private bool waitForWeaponSelection;
    /// <summary>
    /// fightIsEnded stops the idle timer and new counter prompts; lastHitForEndFight makes the next
    /// swipe start a drawn finishing phase instead of a normal hit.
    /// </summary>
    private bool fightIsEnded;

    private bool lastHitForEndFight;
    /// <summary>
    /// Picks drawRoundID instead of playerFigherWinnerID when the finishing phase ends.
    /// </summary>
    private bool isDrawRound;

    #region AudioSources
    private AudioSource[] audioSources = new AudioSource[0];
    #endregion

    /// <summary>
    /// Idle timer: seconds without a swipe while the enemy is not attacking in Cleaninig fights;
    /// reset by SwipeHappened and whenever that branch of Update does not apply.
    /// </summary>
    private float timerForWaitIfPlayerDontMove;
    private float minTimeToWaitPlayer = 5f;
    private float maxTimeToWaitPlayer = 10f;
    private float waitTimeIfPlayerDontMove;
    private bool intimidationSpokenPlayed;

    private FightSceneMainController fightSceneMainController;
    private FightWeaponController fightWeaponController;

    public bool workAlone = true;

    public GameObject bloodHitParticles;
    public GameObject bloodFountainParticles;

    /// <summary>
    /// Last tapped point on this character, used as the spawn point for blood on swipe hits; stays
    /// at the origin until the first tap.
    /// </summary>
    private Vector3 pointForBloodParticles = Vector3.zero;

    /// <summary>
    /// Fallback end of the finishing phase, started once under finishTimerWorked: after
    /// finishHimWaitTime seconds of scaled time, if no finishing tap has landed, it ragdolls the
    /// enemy and ends the fight as a draw or a player win.
    /// </summary>
    private IEnumerator FinishHimStarted()
    {


        yield return new WaitForSeconds(finishHimWaitTime);

        if (lastHitIsDone == false)
        {
            smoothFightCamera.ChangeHeightParameter(fightEndedCameraHeight);
            RagdollHelper helper = GetComponent<RagdollHelper>();
            helper.ragdolled = true;

            if (isDrawRound == true)
            {
                StartCoroutine(FightEnded(fightSceneMainController.drawRoundID));
            }
            else
            {
                StartCoroutine(FightEnded(fightSceneMainController.playerFigherWinnerID));
            }
        }
    }
    /// <summary>
    /// finishTimerWorked keeps FinishHimStarted from starting twice, since two paths in
    /// SwipeHappened can enter the finishing phase.
    /// </summary>
    private float finishHimTimer;
    private bool finishTimerWorked;
    private SpokenAudioController spokenAudioController;
    /// <summary>
    /// Three independent parts run each frame: touch handling while the player is alive, the idle
    /// attack timer, and the short impact push after a finishing tap; the Space key also undoes the
    /// ragdoll and rearms the weapon throw.
    /// </summary>
    void Update()
    {
        if (fightPlayerHealth > 0)
        {
            if (finishHimEnabled == true)
            {
                // Only a single touch counts; on each such frame the body is made kinematic and
                // its collider disabled before the raycast, whether or not the ray finds the
                // enemy.
                if (Input.touchCount == 1)
                {
                    GetComponent<Rigidbody>().isKinematic = true;
                    GetComponent<Collider>().enabled = false;
                    var ray = fightCamera.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit) && hit.rigidbody != null)
                    {
                        // Comparing transform roots accepts a hit on any child collider of this
                        // character, such as a ragdoll bone.
                        if (hit.collider.transform.root.gameObject == gameObject)
                        {

                            pointForBloodParticles = hit.point;

                            if (currentSelectedFightWeapon != null)
                            {
                                // weaponIsThrowed allows one weapon copy until ShakeHappened or
                                // the Space key clears it.
                                if (weaponIsThrowed == false)
                                {

                                    weaponIsThrowed = true;
                                    // The position is the hit point converted into the hit bone's
                                    // local space and the rotation is the bone's local rotation;
                                    // the clone is then passed to Radical.SetParent with that
                                    // bone.
                                    GameObject clone = Instantiate(currentSelectedFightWeapon, hit.collider.transform.InverseTransformPoint(hit.point), hit.collider.transform.localRotation) as GameObject;
                                    
                                    Radical.SetParent(clone, hit.collider.gameObject);

                                    GameObject bloodObj = Instantiate(bloodHitParticles, hit.point, hit.collider.transform.localRotation) as GameObject;

                                    GameObject bloodFountainObj = Instantiate(bloodFountainParticles, hit.collider.transform.InverseTransformPoint(hit.point), hit.collider.transform.localRotation) as GameObject;
                                    Radical.SetParent(bloodFountainObj, hit.collider.gameObject);

                                    smoothFightCamera.ChangeHeightParameter(fightEndedCameraHeight);

                                    spokenAudioController.FightHit(6);
                                }
                            }
                            else
                            {
                                // Bare-hand finishing: blood appears at the last recorded point,
                                // and only for the first landing tap.
                                if (lastHitIsDone == false)
                                {
                                    GameObject bloodObj = Instantiate(bloodHitParticles, pointForBloodParticles, Quaternion.identity) as GameObject;

                                    spokenAudioController.FightHit(2);

                                    if (isDrawRound == true)
                                    {
                                        smoothFightCamera.ChangeHeightParameter(fightEndedCameraHeight);
                                    }
                                }
                            }

                            // helper.ragdolled is set on every landing tap, not only the first
                            // one.
                            RagdollHelper helper = GetComponent<RagdollHelper>();
                            helper.ragdolled = true;

                            // Only the first landing tap pushes the body and ends the fight;
                            // lastHitIsDone then blocks repeats and also cancels the
                            // FinishHimStarted fallback.
                            if (lastHitIsDone == false)
                            {
                                impactTarget = hit.rigidbody;
                                // Example with the defaults: a ray pointing straight forward gives
                                // 2 forward plus 2 up, applied as a velocity change every frame
                                // for a quarter second.
                                impact = ray.direction * forceToAdd;
                                impact += Vector3.up * upForceToAdd;
                                impactEndTime = Time.time + 0.25f;
                              
                                if (isDrawRound == true)
                                {
                                    StartCoroutine(FightEnded(fightSceneMainController.drawRoundID));
                                }
                                else
                                {
                                   
                                    StartCoroutine(FightEnded(fightSceneMainController.playerFigherWinnerID));
                                }
                            }
                            lastHitIsDone = true;
                        }
                    }
                }
            }
            else
            {
                // Outside the finishing phase a tap only records where the enemy was touched, so
                // the blood of the next swipe hit spawns there.
                if (Input.touchCount == 1)
                {
                    var ray = fightCamera.ScreenPointToRay(Input.GetTouch(0).position);
                    RaycastHit hit;
                    if (Physics.Raycast(ray, out hit) && hit.rigidbody != null)
                    {
                        if (hit.collider.transform.root.gameObject == gameObject)
                        {
                            if (lastHitIsDone == false)
                            {
                                pointForBloodParticles = hit.point;
                            }
                        }
                    }
                }
            }
        }

        // Idle attack timer runs only with controllers present, before the fight has ended and
        // outside the finishing phase.
        if (workAlone == false && fightIsEnded == false && finishHimEnabled == false)
        {
            if (fightSceneMainController.actualFightKind == FightSceneMainController.FightKind.Cleaninig)
            {
                if (isAttacking == false)
                {
                    timerForWaitIfPlayerDontMove += Time.deltaTime;

                    // With a wait of 8 seconds the taunt line plays after 4 idle seconds and the
                    // frontal attack starts after 8, then both reset for the next cycle.
                    if (timerForWaitIfPlayerDontMove > waitTimeIfPlayerDontMove / 2 && intimidationSpokenPlayed == false)
                    {
                        intimidationSpokenPlayed = true;
                        spokenAudioController.FightHit(4);
                    }
                    if (timerForWaitIfPlayerDontMove > waitTimeIfPlayerDontMove)
                    {
                        timerForWaitIfPlayerDontMove = 0;
                        intimidationSpokenPlayed = false;
                        StartCoroutine(StartFrontalAttack("FrontalFightStart"));
                    }
                }
                else
                {
                    timerForWaitIfPlayerDontMove = 0;
                    intimidationSpokenPlayed = false;
                }
            }
        }
        else
        {
            timerForWaitIfPlayerDontMove = 0;
            intimidationSpokenPlayed = false;
        }
        // The Space key performs the same reset as ShakeHappened.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            RagdollHelper helper = GetComponent<RagdollHelper>();
            helper.ragdolled = false;
            weaponIsThrowed = false;
        }
        // impactTarget is only read while Time.time is before impactEndTime, and both are set
        // together in the finishing tap.
        if (Time.time < impactEndTime)
        {
            impactTarget.AddForce(impact, ForceMode.VelocityChange);
        }
    }

    /// <summary>
    /// Turns the ragdoll off and allows another weapon to be thrown; fight state flags are left
    /// untouched.
    /// </summary>
    public void ShakeHappened()
    {

        RagdollHelper helper = GetComponent<RagdollHelper>();
        helper.ragdolled = false;
        weaponIsThrowed = false;


    }

    /// <summary>
    /// Entry point for each recognized swipe, ignored once the player is dead. Before the round
    /// ends it either starts the finishing phase on a lethal hit or resolves a hit, block, counter
    /// or switch to defense; after the round ends, the first swipe starts a drawn finishing phase.
    /// </summary>
    public void SwipeHappened(string _swipeName)
    {
        if (fightPlayerHealth > 0)
        {
            // Any swipe resets the idle timer, so the enemy does not launch an idle attack while
            // the player is active.
            timerForWaitIfPlayerDontMove = 0;

            if (lastHitForEndFight == false)
            {
                if (waitForWeaponSelection == false)
                {
                    // The lethal check uses scaled damage: with 5 enemy health left and the
                    // default 20 × 0.25 = 5, this hit lands and the finishing phase starts instead
                    // of a normal hit.
                    if (fightEnemyHealth - currentPlayerToEnemyDamageAmount*damageMultiplier <= 0 && finishHimEnabled == false)
                    {
                        EnemyHealthDamage(currentPlayerToEnemyDamageAmount);

                        smoothFightCamera.ChangeRotationParameter(cameraFrontRotation);
                        finishHimEnabled = true;
                        isDefending = false;
                        isAttacking = false;
                        canCounterAttack = false;
                        StartCoroutine(SetAnimatorBoolean("GoToFinishHim"));

                        if (finishTimerWorked == false)
                        {
                            finishTimerWorked = true;
                            StartCoroutine(FinishHimStarted());
                        }
                    }

                    // Skipped both when the finishing phase was already on and when it was just
                    // entered above, so a lethal swipe does not also count as a normal hit.
                    if (finishHimEnabled == false)
                    {
                        if (isAttacking == false)
                        {
                            // Counter check while the enemy is idle; it runs before the regular
                            // hit below, so one matching swipe can land both a counter and a
                            // normal hit in the same call.
                            if (canCounterAttack == true)
                            {
                                if (_swipeName == currentCounterSwipeDirection_stringID)
                                {
                                    canCounterAttack = false;
                                    hasCounterAttacked = true;
                                    spokenAudioController.FightHit(2);
                                    // A counter deals double damage and double extra stun, and
                                    // still counts toward the hits allowed before the enemy
                                    // defends.
                                    if (hitCounter < maxHitToDefendPosition)
                                    {
                                        GameObject bloodObj = Instantiate(bloodHitParticles, pointForBloodParticles, Quaternion.identity) as GameObject;

                                        hitCounter++;
                                        totalHitCounter++;


                                        additionalHitStunTime += fightWeaponController.additionalStunTimeForHit * 2;

                                        EnemyHealthDamage(currentPlayerToEnemyDamageAmount*2);

                                        // Up and the three left-side swipes pick the left counter
                                        // animation; every other swipe picks the right one.
                                        if (_swipeName == swipeLeft_ID || _swipeName == swipeUpLeft_ID || _swipeName == swipeDownLeft_ID || _swipeName == swipeUp_ID)
                                        {//Left Attack
                                            // Integer Range excludes its upper end, so the
                                            // follow-up animation index runs from 1 to
                                            // attackAnimCount[attackTypeCount].
                                            int animForCounter = Random.Range(1, attackAnimCount[attackTypeCount] + 1);

                                            if (animForCounter == 0)
                                            {
                                                isDefending = true;
                                                isAttacking = false;

                                                StartCoroutine(StartDefense("CounterAttackDefendPosition"));
                                            }
                                            else
                                            {

                                                anim.SetInteger("ContinueAttackWithMove", animForCounter);
                                                StartCoroutine(SetAnimatorBoolean("SwipeLeft_CounterAttack"));
                                            }
                                        }
                                        else
                                        {//Right Attack

                                            int animForCounter = Random.Range(1, attackAnimCount[attackTypeCount] + 1);

                                            if (animForCounter == 0)
                                            {
                                                isDefending = true;
                                                isAttacking = false;

                                                StartCoroutine(StartDefense("CounterAttackDefendPosition"));
                                            }
                                            else
                                            {
                                                anim.SetInteger("ContinueAttackWithMove", animForCounter);
                                                StartCoroutine(SetAnimatorBoolean("SwipeRight_CounterAttack"));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A wrong swipe during the window closes it and costs the
                                    // player the normal enemy damage.
                                    canCounterAttack = false;

                                    PlayerHealthDamage(currentEnemyToPlayerDamageAmount);
                                    spokenAudioController.FightHit(3);
                                }
                            }

                            // Regular hits land until hitCounter reaches maxHitToDefendPosition;
                            // the next swipe sends the enemy into defense instead, and
                            // StartDefense then ends the round.
                            if (isDefending == false)
                            {
                                if (hitCounter < maxHitToDefendPosition)
                                {
                                    GameObject bloodObj = Instantiate(bloodHitParticles, pointForBloodParticles, Quaternion.identity) as GameObject;

                                    hitCounter++;
                                    totalHitCounter++;

                                    additionalHitStunTime += fightWeaponController.additionalStunTimeForHit;

                                    EnemyHealthDamage(currentPlayerToEnemyDamageAmount);

                                    // The swipe name itself is pulsed as an Animator bool, so the
                                    // hit animation follows the swipe direction.
                                    StartCoroutine(SetAnimatorBoolean(_swipeName));
                                    isAttacking = false;
                                }
                                else
                                {
                                    isDefending = true;
                                    isAttacking = false;
                                    if (_swipeName == swipeLeft_ID || _swipeName == swipeUpLeft_ID || _swipeName == swipeDownLeft_ID || _swipeName == swipeUp_ID)
                                    {//Left Defend
                                        StartCoroutine(StartDefense("GoToDefendPositionLeft"));
                                    }
                                    else
                                    {
                                        StartCoroutine(StartDefense("GoToDefendPositionRight"));
                                    }
                                }
                            }
                            else
                            {
                                // Once the enemy defends, every swipe only plays the block
                                // animation.
                                StartCoroutine(SetAnimatorBoolean("GoToBlock"));
                                spokenAudioController.FightHit(1);
                            }
                        }
                        else
                        {
                            // While the enemy attacks, swipes do nothing except inside the counter
                            // window.
                            if (canCounterAttack == true)
                            {
                                if (_swipeName == currentCounterSwipeDirection_stringID)
                                {
                                    canCounterAttack = false;
                                    hasCounterAttacked = true;
                                    spokenAudioController.FightHit(2);
                                    if (hitCounter < maxHitToDefendPosition)
                                    {
                                        GameObject bloodObj = Instantiate(bloodHitParticles, pointForBloodParticles, Quaternion.identity) as GameObject;

                                        hitCounter++;
                                        totalHitCounter++;


                                        additionalHitStunTime += fightWeaponController.additionalStunTimeForHit * 2;

                                        EnemyHealthDamage(currentPlayerToEnemyDamageAmount*2);

                                        if (_swipeName == swipeLeft_ID || _swipeName == swipeUpLeft_ID || _swipeName == swipeDownLeft_ID || _swipeName == swipeUp_ID)
                                        {//Left Attack
                                            int animForCounter = Random.Range(1, attackAnimCount[attackTypeCount] + 1);

                                            if (animForCounter == 0)
                                            {
                                                isDefending = true;
                                                isAttacking = false;

                                                StartCoroutine(StartDefense("CounterAttackDefendPosition"));
                                            }
                                            else
                                            {

                                                anim.SetInteger("ContinueAttackWithMove", animForCounter);
                                                StartCoroutine(SetAnimatorBoolean("SwipeLeft_CounterAttack"));
                                            }
                                        }
                                        else
                                        {//Right Attack

                                            int animForCounter = Random.Range(1, attackAnimCount[attackTypeCount] + 1);

                                            if (animForCounter == 0)
                                            {
                                                isDefending = true;
                                                isAttacking = false;

                                                StartCoroutine(StartDefense("CounterAttackDefendPosition"));
                                            }
                                            else
                                            {
                                                anim.SetInteger("ContinueAttackWithMove", animForCounter);
                                                StartCoroutine(SetAnimatorBoolean("SwipeRight_CounterAttack"));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    canCounterAttack = false;
                                    PlayerHealthDamage(currentEnemyToPlayerDamageAmount);
                                    spokenAudioController.FightHit(3);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // After the round was ended by the timer or by defense, the first swipe starts the
                // finishing phase as a draw; isDrawRound later selects drawRoundID.
                if (lastHitIsDone == false)
                {
                    GameObject bloodObj = Instantiate(bloodHitParticles, pointForBloodParticles, Quaternion.identity) as GameObject;
                    isDrawRound = true;
                    finishHimEnabled = true;
                    isDefending = false;
                    isAttacking = false;
                    canCounterAttack = false;
                    StartCoroutine(SetAnimatorBoolean("GoToFinishHim"));

                    if (finishTimerWorked == false)
                    {
                        finishTimerWorked = true;
                        StartCoroutine(FinishHimStarted());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pulses an Animator bool for one frame so it acts like a trigger; the name must match an
    /// Animator parameter.
    /// </summary>
    IEnumerator SetAnimatorBoolean(string _swipeName)
    {
        anim.SetBool(_swipeName, true);
        yield return null;
        anim.SetBool(_swipeName, false);
    }

    /// <summary>
    /// Enemy's opening strike: pulses the animation, one frame later deals frontal damage through
    /// the first-fist path, puts the enemy into defense and schedules StartAttack after a random
    /// pause.
    /// </summary>
    IEnumerator StartFrontalAttack(string _animName)
    {
        anim.SetBool(_animName, true);
        yield return null;
        anim.SetBool(_animName, false);

        PlayerHealthDamageForFirstFist(currentEnemyToPlayerFrontalHitDamageAmount);
        isDefending = true;
        isAttacking = false;
        waitTimeForAttackAfterDefende = Random.Range(fightSceneMainController.minWaitTimeForAttackAfterDefende, fightSceneMainController.maxWaitTimeForAttackAfterDefende);

        // Integer Range excludes attackTypeCount, so with 4 attack types the pick is 1 to 3; with
        // the default 1 it is 1.
        int attackNumber = Random.Range(1, attackTypeCount);

        // StartAttack waits before touching any state, so attackTypeID set on the next line is in
        // place before the attack begins.
        StartCoroutine(StartAttack("GoToAttack_" + attackNumber));
        attackTypeID = attackNumber;

        anim.SetInteger("CurrentAttackID", attackTypeID);

    }

    /// <summary>
    /// Waits one frame, then ends the round: stealth fights turn the camera to the front and use
    /// MatchEndForHitFromBehind, others set the end flags directly; either way the next swipe
    /// starts the drawn finishing phase.
    /// </summary>
    IEnumerator StartDefense(string _defendName)
    {
        yield return null;

        if (fightSceneMainController.actualFightKind == FightSceneMainController.FightKind.Stealth)
        {
            smoothFightCamera.ChangeRotationParameter(cameraFrontRotation);
            MatchEndForHitFromBehind();
        }
        else
        {
            fightIsEnded = true;
            lastHitForEndFight = true;
            spokenAudioController.FightHit(5);
        }

        if (fightPlayerHealth > 0)
        {
            fightWeaponController.ShowFinishHimText(true);
        }

    }

    /// <summary>
    /// After the pause, pulses the attack animation, resets hitCounter, rolls a new hit limit and
    /// flips from defending to attacking, which AttackController picks up on its next frame.
    /// </summary>
    IEnumerator StartAttack(string _attackName)
    {

        yield return new WaitForSeconds(waitTimeForAttackAfterDefende);

 

        StartCoroutine(SetAnimatorBoolean(_attackName));
        hitCounter = 0;
        maxHitToDefendPosition = Random.Range(minHitToDefend, maxHitToDefend);

        isDefending = false;
        isAttacking = true;

        anim.SetBool("IsAttacking", true);
    }
 


    /// <summary>
    /// Runs for the object's lifetime from Start, polling isAttacking each frame. When an attack
    /// begins it starts one CounterAttackController, holds for 2 or 2.5 seconds depending on
    /// attackTypeID, then clears isAttacking and the Animator flag, which ends that controller's
    /// loop at its next check.
    /// </summary>
    IEnumerator AttackController()
    {
        while (true)
        {
            yield return null;
            if (isAttacking)
            {
                //Counter Attack
             
                if (attackTypeID == 1)
                {
                    // Every branch picks the slow and normal waits the same way, from the x..y
                    // ranges on the main controller; only the hold time differs.
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    // WaitForSeconds uses scaled time, so while slow time is active this hold
                    // lasts about ten times longer in real seconds.
                    yield return new WaitForSeconds(2.5f);
                }
                else if (attackTypeID == 2)
                {
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    yield return new WaitForSeconds(2.5f);
                }
                else if (attackTypeID == 3)
                {
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    yield return new WaitForSeconds(2f);
                }
                else if (attackTypeID == 4)
                {
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    yield return new WaitForSeconds(2f);
                }
                else if (attackTypeID == 5)
                {
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    yield return new WaitForSeconds(2.5f);
                }
                else
                {
                    StartCoroutine(CounterAttackController(Random.Range(fightSceneMainController.slowTimeCounterAttackRanges.x, fightSceneMainController.slowTimeCounterAttackRanges.y), Random.Range(fightSceneMainController.normalTimeCounterAttackRanges.x, fightSceneMainController.normalTimeCounterAttackRanges.y)));
                    yield return new WaitForSeconds(2.5f);
                }

                isAttacking = false;
                anim.SetBool("IsAttacking", false);
            }
        }
    }

    /// <summary>
    /// Repeats while the enemy attacks: waits the slow delay, enters slow time and shows a random
    /// direction to swipe, waits the normal delay (stretched in real time by the slow scale), then
    /// restores normal time. On exit it closes the window, restores time and, if the player lives,
    /// shows the finishing text.
    /// </summary>
    IEnumerator CounterAttackController(float _goToSlowWaitTime, float _goToNormalWaitTime)
    {
        while (isAttacking)
        {

            yield return new WaitForSeconds(_goToSlowWaitTime);

            // After the fight has ended no new prompt is shown and time returns to normal.
            if (fightIsEnded == false)
            {

                SetSlowTime();


                // Integer Range gives 0 to 7, one value per swipe direction.
                currentCounterSwipeDirection_intID = Random.Range(0, 8);

                switch (currentCounterSwipeDirection_intID)
                {
                    case 0:
                        currentCounterSwipeDirection_stringID = swipeUp_ID;
                        break;
                    case 1:
                        currentCounterSwipeDirection_stringID = swipeDown_ID;
                        break;
                    case 2:
                        currentCounterSwipeDirection_stringID = swipeLeft_ID;
                        break;
                    case 3:
                        currentCounterSwipeDirection_stringID = swipeRight_ID;
                        break;
                    case 4:
                        currentCounterSwipeDirection_stringID = swipeUpLeft_ID;
                        break;
                    case 5:
                        currentCounterSwipeDirection_stringID = swipeUpRight_ID;
                        break;
                    case 6:
                        currentCounterSwipeDirection_stringID = swipeDownLeft_ID;
                        break;
                    case 7:
                        currentCounterSwipeDirection_stringID = swipeDownRight_ID;
                        break;
                    default:
                        break;
                }

                fightWeaponController.ShowSwipeDirection(currentCounterSwipeDirection_intID);
            }
            else
            {
                SetNormalTime();
                canCounterAttack = false;
            }

            yield return new WaitForSeconds(_goToNormalWaitTime);

            // If the fight ended during the wait, time is reset on the next pass or at the loop
            // exit instead.
            if (fightIsEnded == false)
            {
                SetNormalTime();
                canCounterAttack = false;
            }

        }
        canCounterAttack = false;
        SetNormalTime();

        if (fightPlayerHealth > 0)
        {
            fightWeaponController.ShowFinishHimText(true);
        }
    }
    /// <summary>
    /// Slows the game to a tenth and shrinks the physics step by the same factor, so physics still
    /// steps every 0.02 real seconds; audio pitch follows the scale.
    /// </summary>
    private void SetSlowTime()
    {
        Time.timeScale = 0.1f;
        Time.fixedDeltaTime = 0.02f * 0.1f;

        ChangeAudioSourcePitch();
    }
    /// <summary>
    /// Restores the default scale and the 0.02 second physics step.
    /// </summary>
    private void SetNormalTime()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;

        ChangeAudioSourcePitch();
    }
    /// <summary>
    /// Sets each collected source's pitch to the current time scale, 0.1 in slow time; the Unity
    /// null check skips sources destroyed since Start.
    /// </summary>
    public void ChangeAudioSourcePitch()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            if (audioSources[i])
            {
                audioSources[i].pitch = Time.timeScale;
            }
        }
    }
    /// <summary>
    /// Only player-to-enemy damage passes through damageMultiplier; health may fall below zero and
    /// is truncated to int for the bar, so 2.5 shows as 2.
    /// </summary>
    private void EnemyHealthDamage(int _damageAmount)
    {
        spokenAudioController.FightHit(0);
        fightEnemyHealth -= _damageAmount*damageMultiplier;
        enemyEnergyBar.SetValueCurrent((int)fightEnemyHealth);
    }
    /// <summary>
    /// Restores normal time first, then lowers health; at zero or below it clamps to 0, stops the
    /// attack and ends the fight as an enemy win after the main controller's delay.
    /// </summary>
    private void PlayerHealthDamage(int _damageAmount)
    {
        spokenAudioController.FightHit(0);
        SetNormalTime();
        fightPlayerHealth -= _damageAmount;

        playerEnergyBar.SetValueCurrent((int)fightPlayerHealth);
        healthBloodOnSceen.FightPlayerHitted(fightPlayerHealth);
        if (fightPlayerHealth <= 0)
        {
            fightPlayerHealth = 0;
            isAttacking = false;
            canCounterAttack = false;
            StartCoroutine(FightEnded(fightSceneMainController.enemyFigherWinnerID));
        }
    }
    /// <summary>
    /// Used for the opening frontal hit: unlike PlayerHealthDamage it leaves the time scale alone
    /// and, on death, reports at once through FightEndedForPlayerDead.
    /// </summary>
    private void PlayerHealthDamageForFirstFist(int _damageAmount)
    {
        spokenAudioController.FightHit(0);
        fightPlayerHealth -= _damageAmount;
        playerEnergyBar.SetValueCurrent((int)fightPlayerHealth);

        healthBloodOnSceen.FightPlayerHitted(fightPlayerHealth);
        if (fightPlayerHealth <= 0)
        {
            fightPlayerHealth = 0;
            isAttacking = false;
            canCounterAttack = false;
            StartCoroutine(FightEndedForPlayerDead(fightSceneMainController.enemyFigherWinnerID));
        }
    }

    /// <summary>
    /// Costs the player the same damage as a wrong counter swipe.
    /// </summary>
    public void PlayerMissedACounterAttack()
    {
        PlayerHealthDamage(currentEnemyToPlayerDamageAmount);
    }

    private void SetCurrentPlayerToEnemyDamage(int _damage)
    {
        currentPlayerToEnemyDamageAmount = _damage;
    }
    private void SetCurrentEnemyToPlayerDamage(int _damage, int _frontalDamage)
    {
        currentEnemyToPlayerDamageAmount = _damage;
        currentEnemyToPlayerFrontalHitDamageAmount = _frontalDamage;
    }
    /// <summary>
    /// Called when the stealth weapon choice is made: stores stun time and damage, loads the weapon
    /// prefab from Resources, then unblocks swipes and starts the stealth round timer.
    /// </summary>
    public void WeaponSelected(int _selectedWeapon, int _damageAmount, float _stunWaitTime, bool _killEnemyWithLastHit)
    {
        selectedWeaponID = _selectedWeapon;
        selectedWeaponStunTime = _stunWaitTime;

        killEnemyWithLastHit = _killEnemyWithLastHit;


        SetCurrentPlayerToEnemyDamage(_damageAmount);

        // Unloads assets no longer referenced before the new prefab is loaded.
        Resources.UnloadUnusedAssets();

        switch (_selectedWeapon)
        {
            case 1:
                currentSelectedFightWeapon = Resources.Load("FightSystem/FightWeapon_Knife") as GameObject;
                break;
            case 2:
                // Fists: no prefab, so finishing taps take the bare-hand path in Update.
                currentSelectedFightWeapon = null;
                break;
            case 3:
                currentSelectedFightWeapon = Resources.Load("FightSystem/FightWeapon_Brick") as GameObject;
                break;
            case 4:
                currentSelectedFightWeapon = Resources.Load("FightSystem/FightWeapon_Plank") as GameObject;
                break;
            case 5:
                currentSelectedFightWeapon = Resources.Load("FightSystem/FightWeapon_RustyPipe") as GameObject;
                break;
            case 6:
                currentSelectedFightWeapon = Resources.Load("FightSystem/FightWeapon_FireAxe") as GameObject;
                break;
            // An unknown ID keeps whatever prefab was set before.
            default:
                break;
        }
        waitForWeaponSelection = false;
        StartCoroutine(FightTimerController(fightSceneMainController.fightStealthRoundMaxTime));
    }

    /// <summary>
    /// Ends the round in stealth fights; the next swipe then starts the drawn finishing phase.
    /// </summary>
    private void MatchEndForHitFromBehind()
    {
        fightIsEnded = true;
        lastHitForEndFight = true;


        if (fightPlayerHealth > 0)
        {
            fightWeaponController.ShowFinishHimText(true);
        }
        spokenAudioController.FightHit(5);
    }

    /// <summary>
    /// Round time limit: after _waitTime seconds of scaled time, if nothing else ended the fight,
    /// closes the round like MatchEndForHitFromBehind; slow time therefore lengthens a round in
    /// real seconds.
    /// </summary>
    IEnumerator FightTimerController(float _waitTime)
    {

        yield return new WaitForSeconds(_waitTime);
        if (fightIsEnded == false)
        {
            fightIsEnded = true;
            lastHitForEndFight = true;

            if (fightPlayerHealth > 0)
            {
                fightWeaponController.ShowFinishHimText(true);
            }
            spokenAudioController.FightHit(5);
        }
    }
    /// <summary>
    /// Marks the fight over, hides the finishing text and waits the main controller's delay before
    /// reporting. Stun time is the weapon base plus the per-hit extra: with a per-hit value of 1,
    /// base 15 and 4 hits give 19.
    /// </summary>
    IEnumerator FightEnded(int _winnerID)
    {
        fightIsEnded = true;

        fightWeaponController.ShowFinishHimText(false);

        yield return new WaitForSeconds(fightSceneMainController.waitTimeForEndedMatch);
        fightSceneMainController.EndFightScene(_winnerID, fightPlayerHealth, fightEnemyHealth, selectedWeaponStunTime + additionalHitStunTime);
    }
    /// <summary>
    /// Used when the opening hit kills the player: reports immediately, with no delay.
    /// </summary>
    IEnumerator FightEndedForPlayerDead(int _winnerID)
    {
        fightIsEnded = true;

        fightWeaponController.ShowFinishHimText(false);
        fightSceneMainController.EndFightScene(_winnerID, fightPlayerHealth, fightEnemyHealth, selectedWeaponStunTime + additionalHitStunTime);
        yield return null;
    }


}
