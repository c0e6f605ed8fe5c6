// Stand-in for Unity Serializer's LevelSerializer (Unity Serializer): saves the serializable MonoBehaviour fields of every scene tree
// as named games per player, kept in <persistentDataPath>/LevelSerializer/SavedGames.json, and writes them back into the live objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json.Nodes;
using UnityEngine;

public static class LevelSerializer
{
    public sealed class SaveEntry
    {
        public string Name;
        public DateTime When;
        public string Level;
        public string Data;

        public void Delete()
        {
            foreach (List<SaveEntry> games in store.Values)
                if (games.Remove(this)) { Persist(); return; }
        }
    }

    public sealed class SavedGameLookup
    {
        public List<SaveEntry> this[string playerName]
        {
            get
            {
                EnsureLoaded();
                string key = playerName ?? "";
                if (!store.TryGetValue(key, out List<SaveEntry> games)) store[key] = games = new List<SaveEntry>();
                return games;
            }
        }
    }

    public static int MaxGames = 20;

    static string playerName = "";
    static readonly Dictionary<string, List<SaveEntry>> store = new Dictionary<string, List<SaveEntry>>();
    static string loadedFrom;
    static DateTime loadedStamp;

    public static string PlayerName
    {
        get { return playerName; }
        set { playerName = value ?? ""; }
    }

    public static SavedGameLookup SavedGames { get; } = new SavedGameLookup();

    /// <summary>
    /// Saved games live in this JSON file here, whereas Unity Serializer keeps them in PlayerPrefs.
    /// </summary>
    public static string SaveFile
    {
        get { return Path.Combine(Application.persistentDataPath, "LevelSerializer", "SavedGames.json"); }
    }

    public static void SaveGame(string name)
    {
        List<SaveEntry> games = SavedGames[PlayerName];
        games.Insert(0, new SaveEntry { Name = name, When = DateTime.Now, Level = Application.loadedLevelName, Data = SerializeLevel() });
        if (games.Count > MaxGames) games.RemoveRange(MaxGames, games.Count - MaxGames);
        Persist();
    }

    public static void LoadNow(string data)
    {
        // This only writes the saved field values into objects already in the current scene,
        // unlike Unity Serializer's LoadNow, which first loads the saved level and rebuilds its
        // objects.
        if (string.IsNullOrEmpty(data)) { Debug.LogWarning("LevelSerializer: no data to load"); return; }
        JsonObject save = JsonNode.Parse(data).AsObject();
        JsonArray objects = (JsonArray)save["objects"];
        int found = ComponentState.Load(objects, ComponentState.SceneRoots());
        Debug.Log("LevelSerializer: restored " + found + " of " + objects.Count + " saved object(s) from level " + (string)save["level"]);
    }

    public static byte[] SaveObjectTree(GameObject rootOfTree)
    {
        JsonObject save = new JsonObject
        {
            ["level"] = Application.loadedLevelName,
            ["objects"] = ComponentState.SaveTree(rootOfTree, ComponentState.SceneRoots(), new JsonArray())
        };
        return Encoding.UTF8.GetBytes(save.ToJsonString());
    }

    public static void LoadObjectTree(byte[] data, Action<GameObject> onComplete = null)
    {
        JsonObject save = JsonNode.Parse(Encoding.UTF8.GetString(data)).AsObject();
        JsonArray objects = (JsonArray)save["objects"];
        List<GameObject> roots = ComponentState.SceneRoots();
        ComponentState.Load(objects, roots);
        if (onComplete != null) onComplete(objects.Count > 0 ? ComponentState.Find((JsonObject)objects[0], roots) : null);
    }

    static string SerializeLevel()
    {
        List<GameObject> roots = ComponentState.SceneRoots();
        JsonArray objects = new JsonArray();
        foreach (GameObject root in roots) ComponentState.SaveTree(root, roots, objects);
        return new JsonObject { ["level"] = Application.loadedLevelName, ["objects"] = objects }.ToJsonString();
    }

    static void EnsureLoaded()
    {
        string file = SaveFile;
        DateTime stamp = File.Exists(file) ? File.GetLastWriteTimeUtc(file) : DateTime.MinValue;
        if (file == loadedFrom && stamp == loadedStamp) return;
        loadedFrom = file;
        loadedStamp = stamp;
        store.Clear();
        if (stamp == DateTime.MinValue) return;
        try
        {
            JsonObject players = JsonNode.Parse(File.ReadAllText(file))["players"].AsObject();
            foreach (KeyValuePair<string, JsonNode> player in players)
            {
                List<SaveEntry> games = new List<SaveEntry>();
                foreach (JsonNode g in player.Value.AsArray())
                    games.Add(new SaveEntry
                    {
                        Name = (string)g["Name"],
                        When = DateTime.Parse((string)g["When"], System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.RoundtripKind),
                        Level = (string)g["Level"],
                        Data = (string)g["Data"]
                    });
                store[player.Key] = games;
            }
        }
        catch (Exception e) when (e is IOException || e is System.Text.Json.JsonException || e is InvalidOperationException || e is FormatException || e is NullReferenceException)
        {
            Debug.LogWarning("LevelSerializer: unreadable save file " + file + ": " + e.Message);
        }
    }

    static void Persist()
    {
        JsonObject players = new JsonObject();
        foreach (KeyValuePair<string, List<SaveEntry>> player in store)
        {
            if (player.Value.Count == 0) continue;
            JsonArray games = new JsonArray();
            foreach (SaveEntry e in player.Value)
                games.Add(new JsonObject
                {
                    ["Name"] = e.Name,
                    ["When"] = e.When.ToString("o", System.Globalization.CultureInfo.InvariantCulture),
                    ["Level"] = e.Level,
                    ["Data"] = e.Data
                });
            players[player.Key] = games;
        }
        string file = SaveFile;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file + ".tmp", new JsonObject { ["players"] = players }.ToJsonString());
        File.Move(file + ".tmp", file, true);
        loadedStamp = File.GetLastWriteTimeUtc(file);
    }
}
