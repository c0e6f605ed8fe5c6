// Stand-in for Energy Bar Toolkit's EnergyBarRenderer (EnergyBarToolkit), with the methods the game added to it: holds where and how the bar or button is drawn,
// and turns a touch on the shown bar into ButtonClicked, a long press into ButtonLongClicked, on its object.
using UnityEngine;

namespace EnergyBarToolkit
{
    public class EnergyBarRenderer : MonoBehaviour
    {
        public Vector2 screenPosition;
        public Texture2D textureBar;

        public bool Showing { get; private set; } = true;
        public bool Paused { get; private set; }
        public float TexturesAlpha { get; private set; } = 1f;
        public string StringToDisplayOnTimer { get; private set; } = "";
        public int RemainingChip { get; private set; }

        // How long a touch is held before it counts as a long click.
        public float longClickTime = 0.5f;

        int fingerId = -1;
        float pressedAt;
        bool longClicked;

        // The rectangle the bar is drawn in, in GUI pixels: screenPosition is a fraction of the screen, the size the bar texture's.
        Rect DrawnRect()
        {
            return new Rect(screenPosition.x * Screen.width, screenPosition.y * Screen.height, textureBar.width, textureBar.height);
        }

        void Update()
        {
            foreach (Touch touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    if (Showing && textureBar != null && DrawnRect().Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
                    {
                        fingerId = touch.fingerId;
                        pressedAt = Time.realtimeSinceStartup;
                        longClicked = false;
                    }
                }
                else if (touch.fingerId == fingerId)
                {
                    bool ended = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;
                    if (!longClicked && Time.realtimeSinceStartup - pressedAt >= longClickTime)
                    {
                        longClicked = true;
                        gameObject.SendMessage("ButtonLongClicked", SendMessageOptions.DontRequireReceiver);
                    }
                    else if (ended && !longClicked)
                        gameObject.SendMessage("ButtonClicked", SendMessageOptions.DontRequireReceiver);
                    if (ended)
                        fingerId = -1;
                }
            }
        }

        public void BarIsShowing(bool show)
        {
            Showing = show;
        }

        public void GameIsPaused(bool paused)
        {
            Paused = paused;
        }

        public void SetAllButtonTexturesAlpha(float alpha)
        {
            TexturesAlpha = Mathf.Clamp01(alpha);
        }

        public void SetBaseTexture(Texture2D texture)
        {
            textureBar = texture;
        }

        public void SetStringToDisplayOnTimer(string text)
        {
            StringToDisplayOnTimer = text;
        }

        public void UpdateRemainingChip(int remaining)
        {
            RemainingChip = remaining;
        }
    }
}
