// Stand-in for Daikon Forge GUI's radar example dfRadarMarker (dfRadarMarker): registers its object on the radar while enabled.
using UnityEngine;

public class dfRadarMarker : MonoBehaviour
{
    public dfRadarMain radar;

    public void OnEnable()
    {
        if (radar == null) radar = Object.FindObjectOfType<dfRadarMain>();
        if (radar != null) radar.AddMarker(this);
    }

    public void OnDisable()
    {
        if (radar != null) radar.RemoveMarker(this);
    }
}
