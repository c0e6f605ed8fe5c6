// Stand-in for Daikon Forge GUI's radar example dfRadarMain (dfRadarMain, with the game's actualObjective_ABS field): keeps the markers shown on the radar.
using System.Collections.Generic;
using UnityEngine;

public class dfRadarMain : MonoBehaviour
{
    public GameObject actualObjective_ABS;

    readonly List<dfRadarMarker> markers = new List<dfRadarMarker>();

    internal void AddMarker(dfRadarMarker marker)
    {
        if (!markers.Contains(marker)) markers.Add(marker);
    }

    internal void RemoveMarker(dfRadarMarker marker)
    {
        markers.Remove(marker);
    }
}
