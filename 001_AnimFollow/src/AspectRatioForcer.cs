/*
 * Sets the camera viewport once at Start to a centred 16:9 area, adding bars top and bottom or at
 * the sides.
 */
using UnityEngine;

public class AspectRatioForcer : MonoBehaviour {
    private void Start() {
        // A 4:3 screen gives 1.333/1.778 = 0.75, so height 0.75 and y 0.125.
        float ratio = (Screen.width / ((float) Screen.height)) / 1.7777778f;
        Camera component = base.GetComponent<Camera>();
        if (ratio < 1f) {
            Rect rect = component.rect;
            rect.width = 1f;
            rect.height = ratio;
            rect.x = 0f;
            rect.y = (1f - ratio) / 2f;
            component.rect = rect;
        }
        else {
            // Wider screens get width 1/ratio, centred horizontally.
            float width = 1f / ratio;
            Rect rect2 = component.rect;
            rect2.width = width;
            rect2.height = 1f;
            rect2.x = (1f - width) / 2f;
            rect2.y = 0f;
            component.rect = rect2;
        }
    }
}
