// Stand-in for the AdColony Unity plug-in (AdColony): no network, so no video ad is available until a test loads one
// with AddVideo; ShowVideoAd then plays it for its length and raises OnVideoFinished.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
    public delegate void VideoFinishedDelegate(bool ad_was_shown);

    public static VideoFinishedDelegate OnVideoFinished;

    static string appId;
    static readonly List<string> zones = new List<string>();
    static readonly List<KeyValuePair<string, float>> videos = new List<KeyValuePair<string, float>>();

    public static void Configure(string appVersion, string appId, params string[] zoneIds)
    {
        AdColony.appId = appId;
        zones.Clear();
        videos.Clear();
        if (zoneIds != null) zones.AddRange(zoneIds);
        Debug.Log("AdColony configured: app " + appId + " (" + appVersion + "), " + zones.Count + " zone(s), offline");
    }

    // A video of that many seconds is loaded in the zone, as the network would deliver one.
    public static void AddVideo(string zoneId, float seconds)
    {
        videos.Add(new KeyValuePair<string, float>(zoneId, seconds));
    }

    public static bool IsVideoAvailable(string zoneId)
    {
        return zones.Contains(zoneId) && videos.Exists(v => v.Key == zoneId);
    }

    public static bool ShowVideoAd(string zoneId)
    {
        if (appId == null || !zones.Contains(zoneId))
        {
            Debug.LogWarning("AdColony: zone " + zoneId + " is not configured");
            return false;
        }
        int i = videos.FindIndex(v => v.Key == zoneId);
        if (i < 0)
        {
            Debug.Log("AdColony: no video ad available in zone " + zoneId);
            return false;
        }
        Debug.Log("AdColony: playing a video ad in zone " + zoneId);
        GameObject player = new GameObject("AdColonyVideo");
        Object.DontDestroyOnLoad(player);
        player.AddComponent<VideoPlayer>().endsAt = Time.realtimeSinceStartup + videos[i].Value;
        videos.RemoveAt(i);
        return true;
    }

    // Plays over the game in real time, as the full-screen video does, then reports the end.
    sealed class VideoPlayer : MonoBehaviour
    {
        public float endsAt;

        void Update()
        {
            if (Time.realtimeSinceStartup < endsAt) return;
            Object.Destroy(gameObject);
            if (OnVideoFinished != null) OnVideoFinished(true);
        }
    }
}
