/*
 * Keeps the level's shared alert state and reacts to it each LateUpdate. The alert state is a
 * public count of alerted enemies that this class only decrements, a last-sighting position that
 * expires after a delay, and a ring of jittered recent player positions. LateUpdate crossfades
 * three music sources by alert state and widens the player's sphere collider while a sighting is
 * pending. It also turns each rise of the alerted count from zero into one PlayerWasDiscovered
 * call, and re-enables bullet time when the count drops back to zero. Start caches components from
 * this object and the Player-tagged object and picks the alerted radius by level type, and
 * LateUpdate and the coroutine rely on those references.
 */
using UnityEngine;
using System.Collections;

public class DoneLastPlayerSighting : MonoBehaviour
{
    public bool cctvHasSeenPlayer; //tells whether a CCTV has seen the player, in this case it ignores the reset position

    //this position is dangerous, everytime it is called, enemies run toward it
    private float timeForResetGlobalPosition;
    /// <summary>
    /// Equal to resetPosition means no pending sighting; any other value makes
    /// PlayerSphereColliderController widen the collider and start the expiry timer.
    /// </summary>
    public Vector3 position = new Vector3(1000f, 1000f, 1000f);
    public Vector3 resetPosition = new Vector3(1000f, 1000f, 1000f);
    /// <summary>
    /// Seconds a pending position survives before it is cleared; the timer only advances in frames
    /// where the player is alive, it is not a sniper level and the player has not changed dress.
    /// </summary>
    public float waitTimeForResetGlobalPosition;

    public float lightHighIntensity = 0.25f;
    public float lightLowIntensity;
    public float fadeSpeed = 7f;
    public float musicFadeSpeed = 1f;                                  // How fast the tracks should fade between each other.

    /// <summary>
    /// Read only by PlayerSphereColliderController; Start and MusicFading read
    /// LevelLogicManager.isSniperLevel instead.
    /// </summary>
    public bool isSniperLevel;
    private GameObject[] enemiesInThisLevel;
    private DoneAlarmLight alarm;
    private Light mainLight;
    // Reference to the DoneAlarmLight script and the actual Light component that denotes whether the situation is dangerous.
    public AudioSource panicAudio;
    public AudioSource shootingModeAudio;
    private AudioSource[] sirens;

    public float maxMusicVolume; //max music volume used when fading the tracks

    /// <summary>
    /// Start replaces this by finding the object named PlayerSphereCollider, except in the
    /// TitleScreen and MainScreen scenes, where the inspector value is kept.
    /// </summary>
    public SphereCollider playerSphereCollider;
    /// <summary>
    /// Start overwrites this default of 20 with one of the three radii below.
    /// </summary>
    private float enemyAlertedPlayerSphereColliderRadius = 20f;
    public float missionAlertedSphereRadius = 25f;
    public float sniperAlertedSphereRadius = 200f;
    public float openWorldAlertedSphereRadius = 40f;
    public int numberOfEnemyesAllerted;//numberOfEnemyesAllerted!=0 if there is at least one enemy that has seen the player.
    public int discoveredTimes; //discoveredTimes=0 is false, discoveredTimes>0 if true, 
    /// <summary>
    /// Raised alongside discoveredTimes on every discovery and reset to 0 in Start.
    /// </summary>
    private int numberOfEnemiesToAdd;

    /// <summary>
    /// Edge latch that stays true while no enemy is alerted, so a discovery is counted once per
    /// rise from zero rather than every frame.
    /// </summary>
    private bool canSetDiscovered = true;

    public float waitTimeForAddANewEnemy = 15f;

    private LevelLogicManager levelLogicManager;
    private SpokenAudioController spokenAudioController;
    private PlayerDressChangementManager playerDressChangementManager;
    private HideEscapeController hideEscapeController;
    private ActiveEnemyManager activeEnemyManager;

    private bool sniperEnemiesIsAlerted;

    private DonePlayerHealth donePlayerHealth;

    /// <summary>
    /// Ring of sampled player positions, filled every randomPlayerPositionAcquireTime seconds by
    /// PlayerRandomPositionCalculator.
    /// </summary>
    public Vector3[] playerRandomPositions = new Vector3[5];
    public int maxPlayerRandomPositions = 4;
    private int playerRandomPositionIndex;
    private float randomPlayerPositionAcquireTime = 2f;

    /// <summary>
    /// Latest camera handed in through SetLastWorkedCCTVCamera; it is stopped when the player comes
    /// back to life.
    /// </summary>
    private CCTVMaterialChange lastWorked_CCTVMaterialChange;

    private BulletTimeController bulletTimeController;

    private void Start()
    {

        enemiesInThisLevel = GameObject.FindGameObjectsWithTag("Enemy");

        discoveredTimes = 0;
        numberOfEnemiesToAdd = 0;

        // Unfilled slots hold the same no-sighting value as position.
        for(int i = 0;i < playerRandomPositions.Length; i++)
        {
            playerRandomPositions[i] = resetPosition;
        }

        if (Application.loadedLevelName != "TitleScreen" && Application.loadedLevelName != "MainScreen")
        {
            playerSphereCollider = GameObject.Find("PlayerSphereCollider").GetComponent<SphereCollider>();
        }

        levelLogicManager = GetComponent<LevelLogicManager>();
        spokenAudioController = GetComponent<SpokenAudioController>();
        // FindGameObjectWithTag returns null when nothing has the tag, so these three lookups need
        // a Player-tagged object in the scene.
        playerDressChangementManager = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDressChangementManager>();
        donePlayerHealth = GameObject.FindGameObjectWithTag("Player").GetComponent<DonePlayerHealth>();
        hideEscapeController = GameObject.FindGameObjectWithTag("Player").GetComponent<HideEscapeController>();
        activeEnemyManager = GetComponent<ActiveEnemyManager>();
        bulletTimeController = GetComponent<BulletTimeController>();
        // Open world wins over sniper when both flags are set; with the defaults an open-world
        // level gets radius 40, a sniper level 200 and any other level 25.
        if (levelLogicManager.openWorldLevel == true)
        {
            enemyAlertedPlayerSphereColliderRadius = openWorldAlertedSphereRadius;
        }
        else if (levelLogicManager.isSniperLevel == true)
        {
            enemyAlertedPlayerSphereColliderRadius = sniperAlertedSphereRadius;
        }
        else
        {
            enemyAlertedPlayerSphereColliderRadius = missionAlertedSphereRadius;
        }

        // The coroutine never ends on its own, so sampling continues for as long as it runs.
        StartCoroutine(PlayerRandomPositionCalculator());
    }

    private void LateUpdate()
    {
        MusicFading(); // Fade the tracks depending on whether the player has been detected.
        PlayerSphereColliderController();


        // E.g. the count going 0, 2, 1 gives one PlayerWasDiscovered call; only a return to 0
        // re-arms the latch.
        if (numberOfEnemyesAllerted > 0)
        {
            if (canSetDiscovered == true)
            {
                PlayerWasDiscovered();
                canSetDiscovered = false;
            }
        }
        else
        {
            if(canSetDiscovered == false)
            {
                canSetDiscovered = true;
                // Runs once per return to zero, so the next discovery can trigger bullet time
                // again.
                bulletTimeController.ReenableBulletTimeForNextDiscovery();
            }
        }
    }

    public int GetAlertedGuardNumber()
    {
        return numberOfEnemyesAllerted;
    }

    /// <summary>
    /// Every tick, if the player is not hidden, stores the player's position offset by up to 10
    /// units at random on x and z.
    /// </summary>
    IEnumerator PlayerRandomPositionCalculator()
    {
        while (true)
        {
            yield return new WaitForSeconds(randomPlayerPositionAcquireTime);
            if(hideEscapeController.playerIsHidden == false)
            {
                if(playerRandomPositionIndex < playerRandomPositions.Length)
                {
                    //if player isn't hidden keeps adding positions to array
                    playerRandomPositions[playerRandomPositionIndex] = new Vector3(donePlayerHealth.transform.position.x + Random.Range(-10f, 10f), donePlayerHealth.transform.position.y, donePlayerHealth.transform.position.z + Random.Range(-10f, 10f));
                    playerRandomPositionIndex++;
                }
                else
                {
                    //if player has a certain number of positions it resets the counter and starts to reuse the oldest positions
                    playerRandomPositionIndex = 0;
                    playerRandomPositions[playerRandomPositionIndex] = donePlayerHealth.transform.position;
                }
            }
        }
    }

    /// <summary>
    /// Public, and LateUpdate calls it once per discovery edge; each call raises both counters by
    /// one.
    /// </summary>
    public void PlayerWasDiscovered()
    {
        discoveredTimes++;
        numberOfEnemiesToAdd++;

        if(levelLogicManager.stayHiddenMissionTipology == true)
        {
        }
    }

    public void SetLastWorkedCCTVCamera(CCTVMaterialChange _CCTVMaterialChange)
    {
        lastWorked_CCTVMaterialChange = _CCTVMaterialChange;
    }

    /// <summary>
    /// Unity's bool conversion treats a destroyed component as false, so a destroyed camera is
    /// skipped here.
    /// </summary>
    public void EffetctsForPlayerCameBackToLife()
    {
        if (lastWorked_CCTVMaterialChange)
        {
            lastWorked_CCTVMaterialChange.StopThisCamera();
        }
    }

    /// <summary>
    /// While a sighting is pending, holds the collider at the alerted radius and counts down to
    /// clearing the position; no step here shrinks the radius.
    /// </summary>
    private void PlayerSphereColliderController()
    {
        //player can still here things is he is dead so collider reset happens only if player is alive
        if (donePlayerHealth.health > 0)
        {
            //we need this condition so if it isn't a sniper level enemies react only to noise
            if (isSniperLevel == false)
            {
                if (position != resetPosition)
                {
                    if (playerDressChangementManager.playerHasChangedDress == false)
                    {
                        playerSphereCollider.radius = enemyAlertedPlayerSphereColliderRadius;

                        timeForResetGlobalPosition += Time.deltaTime;
                        // E.g. with a wait of 5 at 60 fps, the position clears after about 300
                        // qualifying frames; a dress change pauses the count without resetting it.
                        if (timeForResetGlobalPosition > waitTimeForResetGlobalPosition)
                        {
                            position = resetPosition;
                            timeForResetGlobalPosition = 0;
                            // if collider has been recharged AND an alarm is still present means that the enemy has changed his mind
                            // and the CCTVcamera need to be informed so the alarm light stops to switch
                            cctvHasSeenPlayer = false;
                        }
                    }
                }
                else
                {
                    // Zeroing the timer once nothing is pending gives the next sighting the full
                    // wait.
                    if (timeForResetGlobalPosition != 0)
                    {
                        timeForResetGlobalPosition = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Read only by MusicFading, and only on sniper levels.
    /// </summary>
    public void SniperEnemiesAlerted(bool _alerted)
    {
        sniperEnemiesIsAlerted = _alerted;
    }

    /// <summary>
    /// Crossfades this object's AudioSource, panicAudio and shootingModeAudio. Each frame every
    /// volume moves the fraction musicFadeSpeed*deltaTime of its remaining gap toward 0 or
    /// maxMusicVolume, so it eases in exponentially; at speed 1 and 60 fps that is about 1.7% of
    /// the gap per frame.
    /// </summary>
    void MusicFading()
    {
        // On sniper levels panic music follows the SniperEnemiesAlerted flag and yields to the
        // base track once the player is dead; on other levels it follows the alerted count.
        if (levelLogicManager.isSniperLevel == true)
        {
            if(sniperEnemiesIsAlerted == true)
            {
                if (donePlayerHealth.health > 0)
                {
                    if (GetComponent<AudioSource>().volume > 0)
                    {
                        GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, musicFadeSpeed * Time.deltaTime);
                    }

                    if (shootingModeAudio.volume > 0)
                    {
                        shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }

                    if (panicAudio.volume < maxMusicVolume)
                    {
                        panicAudio.volume = Mathf.Lerp(panicAudio.volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    if (GetComponent<AudioSource>().volume < maxMusicVolume)
                    {
                        GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                    }

                    if (shootingModeAudio.volume > 0)
                    {
                        shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }

                    if (panicAudio.volume > 0)
                    {
                        panicAudio.volume = Mathf.Lerp(panicAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }
                }
            }
            else
            {
                if (GetComponent<AudioSource>().volume < maxMusicVolume)
                {
                    GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                }

                if (shootingModeAudio.volume > 0)
                {
                    shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                }

                if (panicAudio.volume > 0)
                {
                    panicAudio.volume = Mathf.Lerp(panicAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                }
            }
        }
        else
        {
            // Priority order: any alerted enemy gives panic, otherwise active shooting enemies
            // give the shooting track, otherwise the base track plays.
            if (numberOfEnemyesAllerted > 0)
            {
                if (GetComponent<AudioSource>().volume > 0)
                {
                    GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, musicFadeSpeed * Time.deltaTime);
                }

                if(shootingModeAudio.volume > 0)
                {
                    shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                }

                if (panicAudio.volume < maxMusicVolume)
                {
                    panicAudio.volume = Mathf.Lerp(panicAudio.volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                }
            }
            else
            {
                if(activeEnemyManager.shootingEnemiesIsWorking == true)
                {
                    if (shootingModeAudio.volume < maxMusicVolume)
                    {
                        shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                    }

                    if (panicAudio.volume > 0)
                    {
                        panicAudio.volume = Mathf.Lerp(panicAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }

                    if (GetComponent<AudioSource>().volume > 0)
                    {
                        GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0, musicFadeSpeed * Time.deltaTime);
                    }
                }
                else
                {
                    if (GetComponent<AudioSource>().volume < maxMusicVolume)
                    {
                        GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, maxMusicVolume, musicFadeSpeed * Time.deltaTime);
                    }

                    if (shootingModeAudio.volume > 0)
                    {
                        shootingModeAudio.volume = Mathf.Lerp(shootingModeAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }

                    if (panicAudio.volume > 0)
                    {
                        panicAudio.volume = Mathf.Lerp(panicAudio.volume, 0, musicFadeSpeed * Time.deltaTime);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clamps at zero, so extra removals leave the count at 0 instead of negative, and the next
    /// alert still lifts it above 0 and fires the discovery edge.
    /// </summary>
    public void RemoveOneEnemyFromAllerted()
    {
        if(numberOfEnemyesAllerted > 0)
        {
            numberOfEnemyesAllerted--;
        }
        else
        {
            numberOfEnemyesAllerted = 0;
        }

    }
}
