// Stand-in for Google Play Games' saved-games client (GooglePlayGames.BasicApi.SavedGame): named slots with data and metadata kept in memory, no network.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GooglePlayGames.BasicApi;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public sealed class SavedGameMetadata : ISavedGameMetadata
    {
        public string Filename { get; }
        public string Description { get; }
        public TimeSpan TotalTimePlayed { get; }
        public DateTime LastModifiedTimestamp { get; }
        public bool IsOpen { get; }
        internal readonly MemorySavedGameClient Owner;
        internal bool Committed;

        internal SavedGameMetadata(MemorySavedGameClient owner, string filename, string description, TimeSpan played, DateTime modified, bool open)
        {
            Owner = owner;
            Filename = filename;
            Description = description;
            TotalTimePlayed = played;
            LastModifiedTimestamp = modified;
            IsOpen = open;
        }
    }

    public sealed class MemorySavedGameClient : ISavedGameClient
    {
        sealed class Slot
        {
            public string Filename;
            public string Description = "";
            public TimeSpan Played = TimeSpan.Zero;
            public DateTime Modified = DateTime.Now;
            public byte[] Data = new byte[0];
            public byte[] CoverImage;
        }

        static readonly Regex ValidFilename = new Regex("^[a-zA-Z0-9\\-._~]{1,100}$");

        readonly List<Slot> slots = new List<Slot>();
        Action<SelectUIStatus, ISavedGameMetadata> pickerCallback;
        bool pickerCanCreate;

        static bool SignedIn { get { return Social.localUser != null && Social.localUser.authenticated; } }

        Slot Find(string filename)
        {
            return slots.Find(s => s.Filename == filename);
        }

        SavedGameMetadata Snapshot(Slot slot, bool open)
        {
            return new SavedGameMetadata(this, slot.Filename, slot.Description, slot.Played, slot.Modified, open);
        }

        List<ISavedGameMetadata> Snapshots()
        {
            return slots.ConvertAll(s => (ISavedGameMetadata)Snapshot(s, false));
        }

        Slot OpenSlotOf(ISavedGameMetadata metadata)
        {
            SavedGameMetadata m = metadata as SavedGameMetadata;
            if (m == null || m.Owner != this || !m.IsOpen || m.Committed) return null;
            return Find(m.Filename);
        }

        /// <summary>
        /// Calls back at once on the calling thread and ignores the data source and conflict
        /// strategy, unlike the library, which answers later after reaching the Google Play Games
        /// service.
        /// </summary>
        public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            if (filename == null || !ValidFilename.IsMatch(filename)) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            Slot slot = Find(filename);
            if (slot == null)
            {
                slot = new Slot { Filename = filename };
                slots.Add(slot);
            }
            callback(SavedGameRequestStatus.Success, Snapshot(slot, true));
        }

        public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
        {
            if (!SignedIn) { completedCallback(SavedGameRequestStatus.AuthenticationError, null); return; }
            Slot slot = OpenSlotOf(metadata);
            if (slot == null) { completedCallback(SavedGameRequestStatus.BadInputError, null); return; }
            completedCallback(SavedGameRequestStatus.Success, (byte[])slot.Data.Clone());
        }

        public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
            Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, null); return; }
            Slot slot = OpenSlotOf(metadata);
            if (slot == null || updatedBinaryData == null) { callback(SavedGameRequestStatus.BadInputError, null); return; }
            ((SavedGameMetadata)metadata).Committed = true;
            slot.Data = (byte[])updatedBinaryData.Clone();
            if (updateForMetadata.IsDescriptionUpdated) slot.Description = updateForMetadata.UpdatedDescription ?? "";
            if (updateForMetadata.IsCoverImageUpdated) slot.CoverImage = updateForMetadata.UpdatedPngCoverImage;
            if (updateForMetadata.IsPlayedTimeUpdated) slot.Played = updateForMetadata.UpdatedPlayedTime.Value;
            slot.Modified = DateTime.Now;
            callback(SavedGameRequestStatus.Success, Snapshot(slot, false));
        }

        public void FetchAllSavedGames(DataSource source, Action<SavedGameRequestStatus, List<ISavedGameMetadata>> callback)
        {
            if (!SignedIn) { callback(SavedGameRequestStatus.AuthenticationError, new List<ISavedGameMetadata>()); return; }
            callback(SavedGameRequestStatus.Success, Snapshots());
        }

        // Opens the picker; it stays open until the player (a test or the host) calls ChooseSavedGame,
        // ChooseNewSavedGame or CloseSelectUI. Opening it again closes the previous one as UserClosedUI.
        public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
            Action<SelectUIStatus, ISavedGameMetadata> callback)
        {
            if (!SignedIn) { callback(SelectUIStatus.AuthenticationError, null); return; }
            if (pickerCallback != null) CloseSelectUI();
            pickerCallback = callback;
            pickerCanCreate = showCreateSaveUI;
            Debug.Log("Google Play Games saved-game picker '" + uiTitle + "' shows " + Math.Min(slots.Count, (int)maxDisplayedSavedGames)
                + " of " + slots.Count + " save(s)" + (showCreateSaveUI ? " and 'new save'" : ""));
        }

        /// <summary>
        /// SelectUIOpen, Slots, CoverImageOf, ChooseSavedGame, ChooseNewSavedGame and CloseSelectUI
        /// have no counterpart in the library client; they let a host inspect the saves and answer
        /// the picker.
        /// </summary>
        public bool SelectUIOpen { get { return pickerCallback != null; } }

        public IList<ISavedGameMetadata> Slots { get { return Snapshots().AsReadOnly(); } }

        public byte[] CoverImageOf(string filename)
        {
            Slot slot = Find(filename);
            return slot == null ? null : slot.CoverImage;
        }

        public void ChooseSavedGame(string filename)
        {
            Slot slot = Find(filename);
            if (slot == null) throw new ArgumentException("No saved game named " + filename);
            ClosePicker(SelectUIStatus.SavedGameSelected, Snapshot(slot, false));
        }

        public void ChooseNewSavedGame()
        {
            if (pickerCallback != null && !pickerCanCreate) throw new InvalidOperationException("The picker has no 'new save' entry");
            ClosePicker(SelectUIStatus.SavedGameSelected, new SavedGameMetadata(this, "", "", TimeSpan.Zero, DateTime.Now, false));
        }

        public void CloseSelectUI()
        {
            ClosePicker(SelectUIStatus.UserClosedUI, null);
        }

        void ClosePicker(SelectUIStatus status, ISavedGameMetadata chosen)
        {
            if (pickerCallback == null) throw new InvalidOperationException("The saved-game picker is not open");
            Action<SelectUIStatus, ISavedGameMetadata> callback = pickerCallback;
            pickerCallback = null;
            callback(status, chosen);
        }
    }
}
