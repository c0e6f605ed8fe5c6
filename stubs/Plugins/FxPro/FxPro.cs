// Stand-in for the FxPro post-processing camera component (FxPro; the asset's helpers live in FxProNS, the component itself in the global namespace as the callers use it): no image effects here, the game only enables and disables it.
using UnityEngine;

public class FxPro : MonoBehaviour
{
}
