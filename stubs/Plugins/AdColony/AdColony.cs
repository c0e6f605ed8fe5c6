// Stand-in for the AdColony Unity plug-in (AdColony): no network, so no video ad is ever available.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);

    public static VideoFinishedDelegate OnVideoFinished;

    static string appId;
    static readonly List<string> zones = new List<string>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        AdColony.appId = appId;
        zones.Clear();
        if (zoneIds != null) zones.AddRange(zoneIds);
        Debug.Log("AdColony configured: app " + appId + " (" + appVersion + "), " + zones.Count + " zone(s), offline");
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return false;
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (appId == null || !zones.Contains(zoneId))
            Debug.LogWarning("AdColony: zone " + zoneId + " is not configured");
        else
            Debug.Log("AdColony: no video ad available in zone " + zoneId);
        return false;
    }
}
