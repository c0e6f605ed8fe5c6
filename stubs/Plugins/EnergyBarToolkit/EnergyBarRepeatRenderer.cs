// Stand-in for Energy Bar Toolkit's EnergyBarRepeatRenderer (EnergyBarToolkit), with the game's BarIsShowing: a bar drawn as repeated icons, one per unit of its EnergyBar.
using UnityEngine;

namespace EnergyBarToolkit
{
    public class EnergyBarRepeatRenderer : MonoBehaviour
    {
        public bool Showing { get; private set; } = true;

        public void BarIsShowing(bool show)
        {
            Showing = show;
        }
    }
}
