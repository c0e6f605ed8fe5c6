/*
 * Reload button that scales and places its GUITexture and starts hidden. When a touch is released
 * inside it, it asks the linked FireButton to reload whichever weapon it has equipped.
 * EnableAimMode and EnableButton both show it and resume touch polling, and DisableAimMode and
 * DisableButton both hide it and stop polling.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class ReloadButton : MonoBehaviour
{
    Single scaledWidth;
    Single scaledHeight;
    /// <summary>
    /// Update calls this without a null check, so it has to be set before a touch arrives.
    /// </summary>
    public FireButton fireButton;

    public virtual void Start()
    {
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
        // x is measured back from the right edge, and every value uses the height factor. At
        // 1136x640 (ratio 1.775, reference 540) the factor is about 1.185, so an authored x of 100
        // lands near 1136 - 118.5 = 1017.5.
        pixelInset.x = Screen.width - (defaultsLocationPixeslInset.x * scaledHeight);
        pixelInset.y = defaultsLocationPixeslInset.y * scaledHeight;
        pixelInset.width = pixelInset.width * scaledHeight;
        pixelInset.height = pixelInset.height * scaledHeight;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;

        // Stays hidden until EnableAimMode or EnableButton is called.
        DisableAimMode();
    }

    public virtual void Update()
    {
        for (Int32 i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            // Reload happens on release, not on press. FireButton does nothing here while a throw
            // weapon is active.
            if (touch.phase == TouchPhase.Ended && base.GetComponent<GUITexture>().HitTest(touch.position))
            {
                fireButton.ReloadEquippedFireWeapon();
            }
        }
    }

    public virtual void EnableAimMode()
    {
        this.enabled = true;
        base.GetComponent<GUITexture>().enabled = true;
    }

    public virtual void DisableAimMode()
    {
        this.enabled = false;
        base.GetComponent<GUITexture>().enabled = false;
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
}
