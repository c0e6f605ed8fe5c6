/*
 * Inventory button that fits its GUITexture to the screen shape in Start. On each new touch inside
 * it, it counts the tap and posts OpenMenu and then ShowInventory with true through
 * NotificationCenter's default center. ReactivateGUI and DeactivateGUI only switch the script on
 * or off, which starts or stops touch polling while the texture stays visible.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class InventoryButton : MonoBehaviour
{
    /// <summary>
    /// Running total of taps on the button; this class never resets it.
    /// </summary>
    public Int32 touchCount;
    [NonSerialized]
    public static Boolean inventoryActive;
    Single scaledWidth;
    Single scaledHeight;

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
        // Both coordinates are measured back from the far edges. At 1920x1080 (scale 2), an
        // authored inset of (100, 80) becomes (1920 - 200, 1080 - 160) = (1720, 920). Width and
        // height each use their own axis factor.
        pixelInset.x = Screen.width - (defaultsLocationPixeslInset.x * scaledWidth);
        pixelInset.y = Screen.height - (defaultsLocationPixeslInset.y * scaledHeight);
        pixelInset.width = pixelInset.width * scaledWidth;
        pixelInset.height = pixelInset.height * scaledHeight;
        base.GetComponent<GUITexture>().pixelInset = pixelInset;
    }

    public virtual void Update()
    {

        for (Int32 i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i); 

            if (touch.phase == TouchPhase.Began && base.GetComponent<GUITexture>().HitTest(touch.position))
            {
                touchCount++;
                // OpenMenu is posted first, then ShowInventory carries true as its data.
                NotificationCenter.DefaultCenter().PostNotification(this, "OpenMenu");
                NotificationCenter.DefaultCenter().PostNotification(this, "ShowInventory", true);
            }
        }
    }

    public virtual void ReactivateGUI()
    {
        this.enabled = true;
    }

    public virtual void DeactivateGUI()
    {
        // Only Update stops running; the GUITexture stays on screen.
        this.enabled = false;
    }

}
