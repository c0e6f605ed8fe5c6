// Stand-in for Energy Bar Toolkit's EnergyBarRenderer (EnergyBarToolkit), with the methods the game added to it: holds where and how the bar or button is drawn.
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
