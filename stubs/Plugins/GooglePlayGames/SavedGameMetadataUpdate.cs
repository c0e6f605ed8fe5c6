// Stand-in for Google Play Games' SavedGameMetadataUpdate and its Builder (GooglePlayGames.BasicApi.SavedGame): the metadata changes a commit applies.
using System;

namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        readonly string description;
        readonly byte[] pngCoverImage;
        readonly TimeSpan? playedTime;
        readonly bool descriptionUpdated;
        readonly bool coverImageUpdated;

        SavedGameMetadataUpdate(Builder builder)
        {
            description = builder.description;
            pngCoverImage = builder.pngCoverImage;
            playedTime = builder.playedTime;
            descriptionUpdated = builder.descriptionUpdated;
            coverImageUpdated = builder.coverImageUpdated;
        }

        public bool IsDescriptionUpdated { get { return descriptionUpdated; } }
        public string UpdatedDescription { get { return description; } }
        public bool IsCoverImageUpdated { get { return coverImageUpdated; } }
        public byte[] UpdatedPngCoverImage { get { return pngCoverImage; } }
        public bool IsPlayedTimeUpdated { get { return playedTime.HasValue; } }
        public TimeSpan? UpdatedPlayedTime { get { return playedTime; } }

        public struct Builder
        {
            internal string description;
            internal byte[] pngCoverImage;
            internal TimeSpan? playedTime;
            internal bool descriptionUpdated;
            internal bool coverImageUpdated;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                descriptionUpdated = true;
                return this;
            }

            public Builder WithUpdatedPngCoverImage(byte[] newPngCoverImage)
            {
                pngCoverImage = newPngCoverImage;
                coverImageUpdated = true;
                return this;
            }

            public Builder WithUpdatedPlayedTime(TimeSpan newPlayedTime)
            {
                if (newPlayedTime < TimeSpan.Zero)
                    throw new InvalidOperationException("A negative played time is not allowed: " + newPlayedTime);
                playedTime = newPlayedTime;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate(this);
            }
        }
    }
}
