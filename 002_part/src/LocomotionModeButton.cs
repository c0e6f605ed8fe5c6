/*
 * Locomotion toggle that switches the controlled Animator between sneak (selector 1) and walk (2).
 * Each frame it promotes fast walking to running (3) while strength lasts. A tap turns walk or run
 * into sneak and sneak into walk; any value of 4 or more drops to sneak after leaving shoot and
 * throw modes. Update also drains strength through strengthController while running and refills it
 * while standing still, and it pauses all of this while a guard is under control.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class LocomotionModeButton : MonoBehaviour
{
    public Int32 touchCount;
    [NonSerialized]
    public static Boolean inventoryActive;
    Single scaledWidth;
    Single scaledHeight;
    /// <summary>
    /// The animator that taps and strength logic act on: the player's by default, and a guard's
    /// while guard control is on.
    /// </summary>
    public Animator anim;  // animation controller
    /// <summary>
    /// Player animator kept so SetLocomotionForPlayerControl can switch back after guard control.
    /// </summary>
    Animator playerAnimator;
    /// <summary>
    /// Index 0 is the sneak texture and index 1 the walk texture, because the code indexes with
    /// mode - 1; at least two entries are needed.
    /// </summary>
    public Texture[] textureVector;  // second texture is added - new
    /// <summary>
    /// Cached selector, refreshed only on a tap or by the setters below, so it can lag behind the
    /// animator when Update promotes walk to run.
    /// </summary>
    public Int32 locomotionMode = 2;

    public Single movementSpeed; // Used for strength calculations

    Single speedControlAnimation; // Used to control the property Speed that will contol the blend tree transition
    GameObject player;

    /// <summary>
    /// Shared by drain and recovery, and not reset when switching between them.
    /// </summary>
    Single decreaseStrengthTimer; // Used for implementing the waiting time for decreasing the strength when the character is running

    public Single decreaseStrengthWaitTime;

    bool running;
    bool runningSetted;

    public Single actualStrength; // Used to keep the strength amount at the beginning of the scenes.
    public Single amountOfDecreaseStrength; // Used to give value for strength calculations
    Single amountOfIncreaseStrength; // Used to give value for strength calculations

    public StrengthController strengthController;

    private ShootModeButton shootModeButton;
    private Boolean showingDialogBox;

    public ZoomCamera zoomCamera;

    public Boolean isCrouchedUnderSomethig = false;

    public DistractionAttackButton distractionAttackButton;
    public ThrowMeleeButton throwMeleeButton;

    Boolean guardControlEnabled = false;

    public GameObject weaponButtonManager;

    Texture lastPlayerLocomotionTexture;

    public virtual void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        anim = (Animator)(player.GetComponent(typeof(Animator)));
        playerAnimator = (Animator)(player.GetComponent(typeof(Animator)));
        // Recovery per step is half the drain, taken from the Inspector value at Awake: a drain of
        // 10 gives a recovery of 5.
        amountOfIncreaseStrength = amountOfDecreaseStrength / 2;

        // The tap, hide and walk methods all call into the ShootModeButton on the object named
        // ButtonShootModeEnable.
        shootModeButton = (ShootModeButton)GameObject.Find("ButtonShootModeEnable").GetComponent(typeof(ShootModeButton));

        Single defaultWidth = 960.0f;
        Single defaultHeight = 640.0f;
        Single currentWidth = Screen.width;
        Single currentHeight = Screen.height;
        Int32 resolutionID = 1;
        if (currentWidth / currentHeight > 1.2f && currentWidth / currentHeight < 1.4f)
        {
            defaultWidth = 960.0f;
            defaultHeight = 720.0f;
            resolutionID = 0;
        }
        else if (currentWidth / currentHeight > 1.4f && currentWidth / currentHeight < 1.6f)
        {
            defaultWidth = 960.0f;
            defaultHeight = 640.0f;
            resolutionID = 1;
        }
        else if (currentWidth / currentHeight > 1.6f && currentWidth / currentHeight < 1.8f)
        {
            defaultWidth = 960.0f;
            defaultHeight = 540.0f;
            resolutionID = 2;
        }
        scaledWidth = currentWidth / defaultWidth;  // Here we get our scale factor
        scaledHeight = currentHeight / defaultHeight;  // Just how much bigger is the current resolution
        Single defaultPixelInsetX = base.GetComponent<GUITexture>().pixelInset.x;
        Vector2 defaultsLocationPixeslInset = new Vector2(defaultPixelInsetX, base.GetComponent<GUITexture>().pixelInset.y);
        Rect pixelInset = base.GetComponent<GUITexture>().pixelInset;
        // x is measured back from the right edge, and x, y, width and height all use the height
        // factor, so the button keeps its authored proportions.
        pixelInset.x = Screen.width - (defaultsLocationPixeslInset.x * scaledHeight);
        pixelInset.y = defaultsLocationPixeslInset.y * scaledHeight;
        pixelInset.width = pixelInset.width * scaledHeight;
        pixelInset.height = pixelInset.height * scaledHeight;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;
    }

    public virtual void Update()
    {
        if (!showingDialogBox)
        {
            for (Int32 i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i); 
                
                if (touch.phase == TouchPhase.Began && base.GetComponent<GUITexture>().HitTest(touch.position) && !isCrouchedUnderSomethig)
                {
                    locomotionMode = anim.GetInteger("LocomotionModeSelector");
                    movementSpeed = anim.GetFloat("Speed");

                    // Selectors 1 to 3 toggle between sneak and walk. A value of 0 or below
                    // matches neither branch and keeps its mode.
                    if (locomotionMode < 4)
                    {
                        // A tap while running drops straight to sneak, not to walk.
                        if ((locomotionMode == 2) || (locomotionMode == 3))
                        {
                            locomotionMode = 1;
                            anim.SetInteger("LocomotionModeSelector", locomotionMode);
                            base.GetComponent<GUITexture>().texture = textureVector[(locomotionMode - 1)];
                        }
                        else if (locomotionMode == 1)
                        {
                            locomotionMode = 2;
                            anim.SetInteger("LocomotionModeSelector", locomotionMode);
                            base.GetComponent<GUITexture>().texture = textureVector[(locomotionMode - 1)];
                        }
                        // This runs after every tap in the 0 to 3 range, whether or not the mode
                        // changed.
                        zoomCamera.SetPlayerCapsuleCollider();
                    }
                    else
                    {
                        // For selector 4 or above, sneak is set first, then shoot mode is left
                        // with that sneak value and the weapon button manager is told to leave
                        // throw mode.
                        locomotionMode = 1;
                        anim.SetInteger("LocomotionModeSelector", locomotionMode);
                        base.GetComponent<GUITexture>().texture = textureVector[(0)];
                        shootModeButton.ExitFromShootMode(locomotionMode);
                        weaponButtonManager.SendMessage("ForceExitFromThrowMode_ForLocomotion");
                    }
                }
                
            }
        }

        // Strength and running logic only run while the player, not a guard, is controlled.
        if (!guardControlEnabled)
        {
            if (running)
            {
                // Each time the timer passes decreaseStrengthWaitTime, locomotion strength is set
                // to health strength minus the drain, not reduced from its previous value. Health
                // strength 80 with a drain of 10 gives 70 on every step.
                if (strengthController.strengthFromPlayerHealth > 0)
                {
                    decreaseStrengthTimer = decreaseStrengthTimer + Time.deltaTime;
                    if (decreaseStrengthTimer > decreaseStrengthWaitTime)
                    {
                        strengthController.strengthFromLocomotion = strengthController.strengthFromPlayerHealth - amountOfDecreaseStrength;
                        SetActualStrength(strengthController.strengthFromLocomotion);
                        decreaseStrengthTimer = 0;
                    }
                }
            }//decay
            else if (anim.GetFloat("Speed") == 0 && !strengthController.strengthBoosterActive)
            {
                decreaseStrengthTimer = decreaseStrengthTimer + Time.deltaTime;
                if (decreaseStrengthTimer > decreaseStrengthWaitTime)
                {
                    // The check comes before adding, so 98 plus a recovery of 5 gives 103, and the
                    // next step brings it back to 100.
                    if (strengthController.strengthFromLocomotion < 100)
                    {
                        strengthController.strengthFromLocomotion = strengthController.strengthFromLocomotion + amountOfIncreaseStrength; //strengthRecovery
                        SetActualStrength(strengthController.strengthFromLocomotion);
                        decreaseStrengthTimer = 0;
                    }
                    else 
                    { 
                        strengthController.strengthFromLocomotion = 100;
                        SetActualStrength(strengthController.strengthFromLocomotion);
                        decreaseStrengthTimer = 0;
                    }
                }

            }//increase
            // Speed above 0.9 counts as running pace. Walking with strength left becomes running,
            // sneak stays sneak, and running with strength at or below zero falls back to walking.
            if (anim.GetFloat("Speed") > 0.9f)
            {
                if (anim.GetInteger("LocomotionModeSelector") == 2)
                {
                    if (actualStrength > 0)
                    {
                        anim.SetInteger("LocomotionModeSelector", 3);
                        running = true;
                    }
                }//walking
                else if (anim.GetInteger("LocomotionModeSelector") == 1)
                {
                    anim.SetInteger("LocomotionModeSelector", 1);
                    running = false;
                }//sneak
                else if (anim.GetInteger("LocomotionModeSelector") == 3 && actualStrength <= 0)
                {
                    anim.SetInteger("LocomotionModeSelector", 2);
                    running = false;
                }
            }//if speed > 0
            else
            {
                // Below running pace, running always ends and run drops to walk; the walk and
                // sneak branches write back the same value.
                running = false;
                if (anim.GetInteger("LocomotionModeSelector") == 3)
                {
                    anim.SetInteger("LocomotionModeSelector", 2);
                }//running
                else if (anim.GetInteger("LocomotionModeSelector") == 2)
                {
                    anim.SetInteger("LocomotionModeSelector", 2);
                }//walking
                else if (anim.GetInteger("LocomotionModeSelector") == 1)
                {
                    anim.SetInteger("LocomotionModeSelector", 1);
                }//sneak
            }//if speed <= 0
        }
    }

    public virtual void SetLocomotionTexture(Int32 _index)
    {
        // _index is used directly, so 0 shows sneak and 1 shows walk.
        base.GetComponent<GUITexture>().texture = textureVector[_index];
    }

    public virtual void DialogBarIsShowing(Boolean _show)
    {

    }

    public virtual void EnableButton()
    {
        this.enabled = true;
        this.GetComponent<GUITexture>().enabled = true;
    }

    public virtual void DisableButton()
    {
        this.enabled = false;
        base.GetComponent<GUITexture>().enabled = false;
    }

    public virtual void DisableOnlyGUITexture()
    {
        // Hides the texture but keeps the script enabled, so the strength and running logic in
        // Update continues.
        this.GetComponent<GUITexture>().enabled = false;
        this.enabled = true;
    }
    
    public virtual void ResetAtStartLevel()
    {
        // Only the selector and texture change; shoot and throw modes are left as they are.
        locomotionMode = 2;
        anim.SetInteger("LocomotionModeSelector", locomotionMode);
        base.GetComponent<GUITexture>().texture = textureVector[(locomotionMode - 1)];
    }

    public virtual void SetActualStrength(Single amount)
    {
        // Update reads this to decide whether running may start or must stop.
        actualStrength = amount;
    }

    public virtual void SetDefaultForHide()
    {
        // Uses the cached locomotionMode, which can differ from the animator's current selector.
        shootModeButton.ExitFromShootMode(locomotionMode);
        weaponButtonManager.SendMessage("ForceExitFromThrowMode_ForLocomotion");
    }

    public virtual void SetDefaultAfterHide()
    {
        // Sneak stays sneak, and every other cached mode, including run, returns to walk.
        if (locomotionMode == 1)
        {
            locomotionMode = 1;
            anim.SetInteger("LocomotionModeSelector", locomotionMode);
            base.GetComponent<GUITexture>().texture = textureVector[(0)];  //Use this to invert the texture state protect
        }
        else
        {
            locomotionMode = 2;
            anim.SetInteger("LocomotionModeSelector", locomotionMode);
            base.GetComponent<GUITexture>().texture = textureVector[(1)];  //Use this to invert the texture state protect
        }
    }

    public virtual void SetWalkLocomotion()
    {
        locomotionMode = 2;
        anim.SetInteger("LocomotionModeSelector", locomotionMode);
        base.GetComponent<GUITexture>().texture = textureVector[(1)];  //Use this to invert the texture state protect
        // Unlike SetWalkLocomotionForThrowMode, this also leaves shoot mode.
        shootModeButton.ExitFromShootMode(locomotionMode);
    }

    public virtual void SetWalkLocomotionForThrowMode()
    {
        locomotionMode = 2;
        anim.SetInteger("LocomotionModeSelector", locomotionMode);
        base.GetComponent<GUITexture>().texture = textureVector[(1)];  //Use this to invert the texture state protect
    }

    public virtual void ForceLocomotionToSneak()
    {
        locomotionMode = 1;
        anim.SetInteger("LocomotionModeSelector", locomotionMode);
        base.GetComponent<GUITexture>().texture = textureVector[0];  //Use this to invert the texture state protect
        shootModeButton.ExitFromShootMode(locomotionMode);
    }

    public virtual void SetLocomotionForPlayerControl()
    {
        // Restores the player animator and turns the strength logic back on before forcing walk on
        // it.
        anim = playerAnimator;
        guardControlEnabled = false;
        SetWalkLocomotion();
    }
    
    public virtual void SetLocomotionForGuardControl(Animator _animator)
    {
        // The guard's animator replaces the player's until SetLocomotionForPlayerControl is
        // called. Throw mode is left and walk is forced on the guard.
        anim = _animator;
        guardControlEnabled = true;
        weaponButtonManager.SendMessage("ForceExitFromThrowMode_ForLocomotion");
        SetWalkLocomotion();
    }
}
