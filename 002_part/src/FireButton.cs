/*
 * Fire button that fits its GUITexture to the screen shape and turns touches on it into actions
 * for the selected weapon. Start looks up the player Animator and the GunM9 and Shotgun components
 * by object name, then hides the button. SetActiveWeapon chooses which weapon Update and
 * ReloadEquippedFireWeapon drive. AutoFireOption switches both guns between automatic and manual
 * fire and hides or shows the button to match. Start must run before AutoFireOption or any firing,
 * because the weapon and animator references are only assigned there.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class FireButton : MonoBehaviour
{
    bool autoFireEnabled = true;
    float scaledWidth;
    float scaledHeight;
    Animator animator;
    GameObject gunM9_GO;
    GameObject shotgun_GO;
    GunM9 gunM9;
    Shotgun shotgun;

    /// <summary>
    /// Weapon kind that Update and ReloadEquippedFireWeapon switch on; only SetActiveWeapon changes
    /// it.
    /// </summary>
    private ActiveWeaponKind activeWeapon = ActiveWeaponKind.GunM9;
    /// <summary>
    /// Raw ID from the last SetActiveWeapon call, handed to throwManager when a throw weapon is
    /// released.
    /// </summary>
    private Int32 activeWeaponID = 1;

    // reference to the distraction attack button
    public DistractionAttackButton throwManager;


    public virtual void Start()
    {
        animator = (Animator)(GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(Animator)));
        Single defaultWidth = 960.0f;
        Single defaultHeight = 640.0f;
        Single currentWidth = Screen.width;
        Single currentHeight = Screen.height;
        Int32 resolutionID = 1;
        // The reference height follows the aspect ratio band: 4:3 uses 720, 3:2 uses 640 and 16:9
        // uses 540. A ratio of exactly 1.4 or 1.6, or one of 1.8 or more, matches no band and
        // keeps 960x640. For 1920x1080 (ratio 1.78) both factors come out as 2.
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
        // The authored x is a distance back from the right edge, so an x of 120 at scale 2 gives
        // 1920 - 240 = 1680. Width and height both use the height factor, which keeps the button's
        // authored proportions.
        pixelInset.x = Screen.width - (defaultsLocationPixeslInset.x * scaledWidth);
        pixelInset.y = defaultsLocationPixeslInset.y * scaledHeight;
        pixelInset.width = pixelInset.width * scaledHeight;
        pixelInset.height = pixelInset.height * scaledHeight;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;
        gunM9_GO = GameObject.Find("GO_GunM9");
        shotgun_GO = GameObject.Find("GO_Shotgun");
        gunM9 = (GunM9)(gunM9_GO.GetComponent(typeof(GunM9)));
        shotgun = (Shotgun)(shotgun_GO.GetComponent(typeof(Shotgun)));
        // The button starts hidden until EnableAimMode or AutoFireOption shows it.
        DisableAimMode();
    }

    public virtual void Update()
    {

        // Each touch is handled separately, so several fingers on the button in one frame can each
        // trigger a shot.
        for (Int32 i = 0; i < Input.touchCount; i++)
        {
            // Get the touch
            Touch touch = Input.GetTouch(i);
            // Did they touch the fire button
            if (touch.phase == TouchPhase.Began && base.GetComponent<GUITexture>().HitTest(touch.position))
            {
                // A new press fires once at once through FireNow.
                switch (activeWeapon)
                {
                    case ActiveWeaponKind.GunM9:
                        gunM9.FireNow();
                        break;
                    case ActiveWeaponKind.Shotgun:
                        shotgun.FireNow();
                        break;
                }
            }
            else if (touch.phase == TouchPhase.Stationary && base.GetComponent<GUITexture>().HitTest(touch.position))
            {
                // A finger held still calls Fire again on every frame it stays stationary, while a
                // moving finger triggers nothing.
                switch (activeWeapon)
                {
                    case ActiveWeaponKind.GunM9:
                        gunM9.Fire();
                        break;
                    case ActiveWeaponKind.Shotgun:
                        shotgun.Fire();
                        break;
                }
            }

            else if (touch.phase == TouchPhase.Ended && base.GetComponent<GUITexture>().HitTest(touch.position))
            {
                // Releasing the finger only matters for throw weapons, which act on release rather
                // than on press.
                switch (activeWeapon)
                {
                    case ActiveWeaponKind.WeaponThrow:
                        throwManager.ShootButtonPressed(activeWeaponID);
                        break;
                }
            }
        }

    }

    public virtual void SetActiveWeapon(Int32 _weaponID)
    {
        activeWeaponID = _weaponID;
        switch (_weaponID)
        {
            // ID 0 records the ID but keeps the previous weapon kind.
            case 0: // WeaponThrow ID == 0
                break;
            case 1: // Gun M9 ID == 1
                activeWeapon = ActiveWeaponKind.GunM9;
                break;
            case 2: // Shotgun == 2
                activeWeapon = ActiveWeaponKind.Shotgun;
                break;
            // IDs 3 through 7 all map to the throw kind, and the exact ID stays in activeWeaponID
            // for throwManager.
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                activeWeapon = ActiveWeaponKind.WeaponThrow;
            break;
            // Any other ID, including negative ones, falls back to GunM9.
            default:
                activeWeapon = ActiveWeaponKind.GunM9;
                break;
        }


    }

    public virtual void EnableButton()
    {
        this.enabled = true;
        base.GetComponent<GUITexture>().enabled = true;
    }

    public virtual void DisableButton()
    {
        this.enabled = false;
        base.GetComponent<GUITexture>().enabled = false;
    }

    public virtual void ReloadEquippedFireWeapon()
    {
        switch(activeWeapon)
        {
            case ActiveWeaponKind.GunM9:
                gunM9.ManualReloadGun();
                break;
            case ActiveWeaponKind.Shotgun:
                shotgun.ManualReloadShotgun();
                break;
        }
    }

    public virtual void EnableAimMode(Int32 _weaponID)
    {
        // With auto-fire on, the button stays hidden and only the weapon selection changes.
        if (!autoFireEnabled)
        {
            this.enabled = true;
            base.GetComponent<GUITexture>().enabled = true; 
        }
        SetActiveWeapon(_weaponID);
    }

    public virtual void DisableAimMode()
    {
        this.enabled = false;
        base.GetComponent<GUITexture>().enabled = false;
    }

    public virtual void AutoFireOption(Boolean _isEnabled)
    {
        autoFireEnabled = _isEnabled;

        // On the two menu scenes only the flag is stored, and the weapons and animator are not
        // touched.
        if ((Application.loadedLevelName != "TitleScreen") && (Application.loadedLevelName != "MainScreen"))
        {
            if (_isEnabled)
            {
                DisableButton();
                gunM9.SetAutoFire(true);
                shotgun.SetAutoFire(true);
            }
            else
            {
                // Selector values above 3 are the ones LocomotionModeButton leaves through
                // ShootModeButton.ExitFromShootMode. Only in that range does the manual fire
                // button become visible; otherwise its visibility stays as it was.
                if (animator.GetInteger("LocomotionModeSelector") > 3)
                {
                    EnableButton();
                    gunM9.SetAutoFire(false);
                    shotgun.SetAutoFire(false);
                }
                else
                {

                    gunM9.SetAutoFire(false);
                    shotgun.SetAutoFire(false);
                }
            }
        }


    }

}
