using System;
using UnityEngine;

// A simple class for scaling up a GUI element (a texture in this case) from the middle of the screen.
// Attach this to any GameObject.

[Serializable]
public class ScaleFromCenter : MonoBehaviour
{
    /// <summary>
    /// This needs to be assigned before Awake runs, because the starting rectangle is built from
    /// its size.
    /// </summary>
    public Texture texture;
    public Boolean enable;
    public Single scale = 0.1f;
    public Single scaleWaitTime = 10f;

    // "containingRectangle" will be scaled up from the center of
    // the screen over 10 seconds, using the parameters below.

    Rect containingRectangle;

    // Store the center screen values.

    Single halfWidth;
    Single halfHeight;

    Single timer;

    public virtual void Awake()
    {
        // The center coordinate of the screen is half of width and height separately.
        // The original size of the rectangle.

        containingRectangle = new Rect(Screen.width / 2 - texture.width / 2, Screen.height / 2 - texture.height / 2, texture.width, texture.height);

    }


    public virtual void Update()
    {
        if (enable)
        {
            timer += Time.deltaTime;
            // The wait time is measured in seconds, but the shrink step is applied once per frame.
            // The amount of shrinking therefore depends on the frame rate.
            if (timer < scaleWaitTime)
            { 
                // With the default scale of 0.1, each frame removes 10% of the texture's original
                // size. The x and y positions move by half of that, so the image shrinks around
                // its centre. For example, a 200-pixel-wide texture loses 20 pixels of width per
                // frame, and the rectangle reaches zero width after 10 frames, then stays at zero.
                halfWidth = Mathf.Min(texture.width * scale, containingRectangle.width);
                halfHeight = Mathf.Min(texture.height * scale, containingRectangle.height);
                // The scale * (1 / scale) factor equals 1, so the offset works out to halfWidth /
                // 2.
                containingRectangle.x = containingRectangle.x + halfWidth * scale * (1 / scale) / 2;
                containingRectangle.y = containingRectangle.y + halfHeight * scale * (1 / scale) / 2;
                containingRectangle.width = containingRectangle.width - halfWidth;
                containingRectangle.height = containingRectangle.height - halfHeight;
            }
        }
        else
        {
            // The timer resets only while the component is disabled. The rectangle is not
            // restored, so enabling it again keeps shrinking from the current size.
            timer = 0;
            enable = false;
        }
    }


    public virtual void OnGUI()
    {
        GUI.DrawTexture(containingRectangle, texture);
    }

}
