using UnityEngine;

/// <summary>
/// Drives the lives counter: spends and refills lives, starts the regeneration timer from internet
/// time (or the device clock when that fails) and draws the countdown label.
/// </summary>
public class PlayerLivesManager : MonoBehaviour
{
    private int actualLivesLeft;

    private PlayerLevelManager playerLevelManager;
    private PlayerInformation playerInformation;
    private GetWWWTimeCS getWWWTimeCS;
    private System.DateTime dateTime;
    private bool NoInternetTimeConnection = false;

    private EnergyBar livesBar;
    private EnergyBarToolkit.EnergyBarRepeatRenderer livesBarRenderer;

    private float scaledWidth, scaledHeight;
    private Vector3 scale;

    /// <summary>
    /// Fixed design resolution; OnGUI scales the GUI matrix from this to the real screen size.
    /// </summary>
    private float originalWidth = 960.0f; // design with in this resolution  
    private float originalHeight = 640.0F; // design height in this resolution  
    /// <summary>
    /// Inspector rectangle values are percentages, so dividing by 100 and multiplying by the scaled
    /// size gives pixels, e.g. X 50 on a width of 960 gives 480.
    /// </summary>
    private float percent = 100.0f;

    #region Text Gui Settings
    public GUISkin livesTimerSkin;
    public Rect lifeTimeRectangle;
    public float lifeTimeRectangleX, lifeTimeRectangleY, lifeTimeRectangleWidth, lifeTimeRectangleHeight;
    #endregion
    
    //if i have WiFi or 3g i will start to request the internet time and then when i receive it i can do all the actions
    private bool iHaveRequestedInternetTime;
    /// <summary>
    /// Start time of the life that just finished, used to chain the next life's timer straight
    /// after it instead of from now.
    /// </summary>
    private System.DateTime oldStartingTime = new System.DateTime();
    private bool oldStartingTimeAssigned = false;

    public string remainingTimeForThisLifeText = string.Empty;

    private bool showLifeTimerText = false;

    private DoActionsToEarnMoneyManager doActionsToEarnMoneyManager;

    private GlobalAspectRatioGuiManager_C globalAspectRatioGuiManager_C;
    private void Awake()
    {
        doActionsToEarnMoneyManager = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<DoActionsToEarnMoneyManager>();
        playerLevelManager = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerLevelManager>();
        playerInformation = GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent<PlayerInformation>();
        livesBar = GameObject.Find("LivesBar").GetComponent<EnergyBar>();
        livesBarRenderer = GameObject.Find("LivesBar").GetComponent<EnergyBarToolkit.EnergyBarRepeatRenderer>();
        getWWWTimeCS = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GetWWWTimeCS>();
        // Registering here lets the time service call SetActualInternetTime back on this object.
        getWWWTimeCS.RegisterForRetrieveInternetTime(gameObject);

        globalAspectRatioGuiManager_C = GameObject.FindGameObjectWithTag("UsefullScripts").GetComponent<GlobalAspectRatioGuiManager_C>();
        Vector2 tempVector2 = globalAspectRatioGuiManager_C.GetCorrectAspectRatio();
        scaledWidth = tempVector2.x;
        scaledHeight = tempVector2.y;

        // Computed once in Awake, so later changes to the four inspector values or the aspect
        // ratio are not picked up.
        lifeTimeRectangle = new Rect(lifeTimeRectangleX / percent * scaledWidth, lifeTimeRectangleY / percent * scaledHeight, lifeTimeRectangleWidth / percent * scaledWidth, lifeTimeRectangleHeight / percent * scaledHeight);
    }

    private void Update()
    {
        // Rebuilds the countdown text every frame; only the largest non-zero units are shown, e.g.
        // 1h05m30s becomes "01h05m30s" and 45s becomes "45s".
        if (showLifeTimerText)
        {
            if (playerLevelManager.lifeTimer_Started)
            {
                // When the time service flags cheating the countdown is hidden rather than shown
                // as a real value.
                if (getWWWTimeCS.timeCheatingDetected)
                {
                    remainingTimeForThisLifeText = "???";
                }
                else if (playerLevelManager.life.RemainingTime.Days > 0)
                {
                    remainingTimeForThisLifeText = string.Format("{0:0}d{1:00}h{2:00}m", playerLevelManager.life.RemainingTime.Days, playerLevelManager.life.RemainingTime.Hours, playerLevelManager.life.RemainingTime.Minutes);
                }
                else if (playerLevelManager.life.RemainingTime.Hours > 0)
                {
                    remainingTimeForThisLifeText = string.Format("{0:00}h{1:00}m{2:00}s", playerLevelManager.life.RemainingTime.Hours, playerLevelManager.life.RemainingTime.Minutes, playerLevelManager.life.RemainingTime.Seconds);
                }
                else if (playerLevelManager.life.RemainingTime.Minutes > 0)
                {
                    remainingTimeForThisLifeText = string.Format("{0:00}m{1:00}s", playerLevelManager.life.RemainingTime.Minutes, playerLevelManager.life.RemainingTime.Seconds);
                }
                else if (playerLevelManager.life.RemainingTime.Seconds > 0)
                {
                    remainingTimeForThisLifeText = string.Format("{0:00}s", playerLevelManager.life.RemainingTime.Seconds);
                }
                else
                {
                    remainingTimeForThisLifeText = "Completed";
                }
            }
            else
            {
                remainingTimeForThisLifeText = string.Empty;
                // Timer not running but lives are missing means an internet time reply is still
                // pending.
                if (playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives)
                {
                    remainingTimeForThisLifeText = "Connecting";
                }
                else
                {
                    remainingTimeForThisLifeText = "Full";
                }
            }
        }

    }

    private void OnGUI()
    {
        GUI.skin = livesTimerSkin;
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1;
        // The saved matrix is never put back, so the scaled matrix stays in place after this
        // label.
        Matrix4x4 svMat = GUI.matrix; // save current matrix  
        // substitute matrix - only scale is altered from standard  
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        if (showLifeTimerText)
        {
            GUI.Label(lifeTimeRectangle, remainingTimeForThisLifeText, "LivesTimer"); //we need to use this lifeTimeRectangle specifically because the text have a specified position
        }
    }

    /// <summary>
    /// Shows or hides both the countdown text and the bar together without touching the bar value.
    /// </summary>
    public void SetLivesBarVisibilityForInternetError(bool _show)
    {
        showLifeTimerText = _show;
        livesBarRenderer.BarIsShowing(_show);
    }

    //show the number of lives the user has
    public void ActivateLivesManager(bool _active)
    {
        showLifeTimerText = _active;
        livesBar.SetValueCurrent(playerInformation.actualNumberOfLives);
        livesBarRenderer.BarIsShowing(_active);
    }

    //When the user start a mission i remove one live from the total that the user have
    public void OneLifeUsed()
    {
        // No lower bound is checked here; callers must ensure at least one life is left.
        playerInformation.actualNumberOfLives--;
        livesBar.SetValueCurrent(playerInformation.actualNumberOfLives);
        // Set before requesting so that SetActualInternetTime accepts only the reply to this
        // request.
        iHaveRequestedInternetTime = true;
        GetNistTime();
    }

    //if the timer is elapsed to get one life i sent here this fuction to add the life generated
    public void StartNextLifeGeneration(System.DateTime _oldStartingTime)
    {
        // Remembered so InternetTimeRetrieved can start the next life from the old start plus the
        // wait time instead of from now.
        oldStartingTime = _oldStartingTime;
        oldStartingTimeAssigned = true;
            
        playerInformation.actualNumberOfLives++;
        livesBar.SetValueCurrent(playerInformation.actualNumberOfLives);
        iHaveRequestedInternetTime = true;
        GetNistTime();
        // Must run after the increment so the missing count reflects the new total.
        CalculateMissingLives();
    }
    
    //if a user make Ok on the WacthAd on diamond use the ad as a source of lifes i call this
    public void WatchAdForRetrieveOneLife()
    {
        doActionsToEarnMoneyManager.WatchADToEarnLifes();    
    }

    //this function is called every time the user have viewed a add entirely from the start to the end =)
    public void GetOneLifeFromWatchingAd()
    {
        // Below the cap by more than one the life is granted through the timer path (remaining
        // time zero); otherwise lives are set straight to max and the missing count cleared.
        if (playerInformation.actualNumberOfLives + 1 < playerInformation.maxNumberOfLives)
        {
            playerLevelManager.life.boughtWithDiamonds = true;
            playerLevelManager.life.RemainingTime = System.TimeSpan.Zero;
            playerLevelManager.life.offlineTimer = Mathf.Infinity;

            playerInformation.gettedLifesFromAD++;
        } else
        {
            playerInformation.actualNumberOfLives = playerInformation.maxNumberOfLives;
            playerInformation.actualMissingLives = 0;
            playerLevelManager.life.boughtWithDiamonds = true;
            playerLevelManager.life.RemainingTime = System.TimeSpan.Zero;
            playerLevelManager.life.offlineTimer = Mathf.Infinity;
        }
       
    }

    //on the start of the level if there 1 or more life going to be refilled because last sessione the timer is been elapsed, for every life missing give a life and start also the timer if necessary
    public void SetAutoLifeFull()
    {
        // Unlike SetAllLifeToFull this leaves the life timer untouched and also resets the ad-life
        // counter.
        playerInformation.actualNumberOfLives = playerInformation.maxNumberOfLives;
        playerInformation.actualMissingLives = 0;
        playerInformation.gettedLifesFromAD = 0;
        livesBar.SetValueCurrent(playerInformation.actualNumberOfLives);
        oldStartingTime = new System.DateTime();
        oldStartingTimeAssigned = false;
    }
    
    //if the user is at max lives left or buy or have used a supercoin "dopingLifeFull" to make the full lives
    public void SetAllLifeToFull()
    {
        CalculateMissingLives();
        playerInformation.actualNumberOfLives = playerInformation.maxNumberOfLives;
        playerInformation.actualMissingLives = 0;
        // Zero remaining time with an infinite offline timer marks the current life as completed,
        // so the timer logic treats it as finished.
        playerLevelManager.life.RemainingTime = System.TimeSpan.Zero;
        playerLevelManager.life.offlineTimer = Mathf.Infinity;
        playerLevelManager.life.boughtWithDiamonds = true;
        playerLevelManager.life.remainingTimeIsSetted = true;
        playerLevelManager.lifeTimer_Started = true;
        oldStartingTime = new System.DateTime();
        oldStartingTimeAssigned = false;
    }

    //this function is just to update the texts 
    public void CalculateMissingLives()
    {
        int _localMissingLives = playerInformation.maxNumberOfLives - playerInformation.actualNumberOfLives;
        playerInformation.actualMissingLives = _localMissingLives;
    }

    //to buy all lifes in the store we use this function and we update every value
    public void BuyAllLife()
    {
        CalculateMissingLives();
        // Price is one diamond per missing life, e.g. 3 of 5 lives costs 2 diamonds; the balance
        // is not checked and can go negative.
        playerInformation.totalDiamonds = playerInformation.totalDiamonds - playerInformation.actualMissingLives;
        playerInformation.actualNumberOfLives = playerInformation.maxNumberOfLives;
        playerInformation.actualMissingLives = 0;
        playerLevelManager.life.RemainingTime = System.TimeSpan.Zero;
        playerLevelManager.life.offlineTimer = Mathf.Infinity;
        playerLevelManager.life.boughtWithDiamonds = true;
        playerLevelManager.life.remainingTimeIsSetted = true;
        playerLevelManager.lifeTimer_Started = true;
        oldStartingTime = new System.DateTime();
        oldStartingTimeAssigned = false;
    }

    //this function is used to check if the timer for the current life is elapsed or not
    public void CheckInternetTimeForStuckedLife()
    {
        iHaveRequestedInternetTime = true;
        GetNistTime();
    }

    //if i have WiFi or 3g i will start to request the internet time and then when i receive it i can do all the actions
    private void GetNistTime()
    {
        // A request is only sent when no timer is running, so calls while a countdown is active do
        // nothing.
        if (!playerLevelManager.lifeTimer_Started)
        {
            playerLevelManager.lifeTimer_Started = false;
            playerLevelManager.lifeMissing = true;
            getWWWTimeCS.GetInternetTimeForMobile(gameObject);
        }
    }

    #region CALLBACK INTERNET CONNECTION TIME CHECKER

    public void SetActualInternetTime(System.DateTime _internetTime)
    {
        // Replies that arrive without a pending request from this script are ignored.
        if (iHaveRequestedInternetTime)
        {
            iHaveRequestedInternetTime = false;
            if (getWWWTimeCS.internetTimeRetrieved)
            {
                dateTime = _internetTime;
                NoInternetTimeConnection = false;
                InternetTimeRetrieved();
                // Both flags are cleared after handling so the time service can issue a fresh
                // request.
                getWWWTimeCS.internetTimeRetrieved = false;
                getWWWTimeCS.internetTimeRequested = false;
            }
            else
            {
                // On failure the time is left at default and the timer falls back to the device
                // clock below.
                dateTime = new System.DateTime();
                NoInternetTimeConnection = true;
                InternetTimeRetrieved();
                getWWWTimeCS.internetTimeRetrieved = false;
                getWWWTimeCS.internetTimeRequested = false;
            }
        }
    }

    private void InternetTimeRetrieved()
    {
        if (playerInformation.actualNumberOfLives < playerInformation.maxNumberOfLives)
        {
            // Example: old start 10:00 with a 600 s wait gives 10:10; if now is later, the next
            // life starts at 10:10, not now.
            System.DateTime tempDate = oldStartingTime.AddSeconds(playerLevelManager.lifeGenerationWaitTime);
            System.TimeSpan tempTimeSpan = tempDate - System.DateTime.UtcNow;

            //if there was just a wait after the player used a life
            if (tempTimeSpan.CompareTo(System.TimeSpan.Zero) == -1)
            {
                if (oldStartingTimeAssigned)
                {
                    playerLevelManager.life.StartTime = tempDate;
                    playerLevelManager.life.isInternetTime = true;
                }
                else
                {
                    if (NoInternetTimeConnection)
                    {
                        playerLevelManager.life.StartTime = System.DateTime.UtcNow;
                        playerLevelManager.life.isInternetTime = false;
                    }
                    else
                    { 
                        playerLevelManager.life.StartTime = dateTime;
                        playerLevelManager.life.isInternetTime = true;
                    }
                }
            }
            else
            {
                if (NoInternetTimeConnection)
                {
                    playerLevelManager.life.StartTime = System.DateTime.UtcNow;
                    playerLevelManager.life.isInternetTime = false;
                }
                else
                {
                    playerLevelManager.life.StartTime = dateTime;
                    playerLevelManager.life.isInternetTime = true;  
                }
            }

            // Finish is always start plus the wait time, whichever clock the start came from.
            playerLevelManager.life.FinishTime = playerLevelManager.life.StartTime.AddSeconds(playerLevelManager.lifeGenerationWaitTime);
            playerLevelManager.lifeTimer_Started = true;
        }
        else
        {
            // Lives are full, so no regeneration timer should run.
            playerLevelManager.lifeMissing = false;
            playerLevelManager.lifeTimer_Started = false;
            oldStartingTime = new System.DateTime();
            oldStartingTimeAssigned = false;
        }
    }
    #endregion

    /// <summary>
    /// Re-bases a timer started on the device clock onto internet time, keeping the seconds already
    /// elapsed offline.
    /// </summary>
    public void ConvertTimerFromOfflineToInternet(System.DateTime _internetTime)
    {
        if (playerLevelManager.lifeMissing)
        {
            if (playerLevelManager.life.isInternetTime || playerLevelManager.life.boughtWithDiamonds)
            {
            }
            else
            {
                // Example: 600 s wait with 200 s elapsed offline gives a finish 400 s after the
                // internet time.
                playerLevelManager.life.FinishTime = _internetTime.AddSeconds(playerLevelManager.lifeGenerationWaitTime - playerLevelManager.life.offlineTimer);
                playerLevelManager.life.isInternetTime = true;
            }
        }

    }
}
