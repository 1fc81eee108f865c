// Replacement for the SpynDoctor high-score component (not served by any registry): the score
// lists. OnlineDataSyncManager stands in for sharing scores over Xbox LIVE (not rebuilt): it
// shares nothing.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace SpynDoctor
{
    public class TopScoreEntry
    {
        public TopScoreEntry(string gamertag, int score)
        {
            Gamertag = gamertag;
            Score = score;
        }

        public string Gamertag { get; private set; }
        public int Score { get; private set; }
    }

    /// <summary>
    /// listCount lists, each sorted best score first and holding at most maxEntries; a gamertag
    /// stands in a list once, with its best score.
    /// </summary>
    public class TopScoreListContainer
    {
        public enum GameType { Local, Local_LowLife, Network, Network_LowLife }

        private readonly List<TopScoreEntry>[] lists;
        private readonly int maxEntries;

        public TopScoreListContainer(int listCount, int maxEntries)
        {
            this.maxEntries = maxEntries;
            lists = new List<TopScoreEntry>[listCount];
            for (int i = 0; i < listCount; i++)
                lists[i] = new List<TopScoreEntry>();
        }

        public int getFullListSize(int list)
        {
            return lists[list].Count;
        }

        /// <summary>
        /// Fills page with the entries from pageNumber * page.Length on; slots past the end of the
        /// list are left as they are.
        /// </summary>
        public void fillPageFromFullList(int list, int pageNumber, TopScoreEntry[] page)
        {
            int start = pageNumber * page.Length;
            for (int i = 0; i < page.Length && start + i < lists[list].Count; i++)
                page[i] = lists[list][start + i];
        }

        public void addEntry(int list, TopScoreEntry entry, OnlineDataSyncManager syncManager)
        {
            List<TopScoreEntry> entries = lists[list];
            int same = entries.FindIndex(e => e.Gamertag == entry.Gamertag);
            if (same >= 0)
            {
                if (entries[same].Score >= entry.Score)
                    return;
                entries.RemoveAt(same);
            }
            int at = entries.FindIndex(e => e.Score < entry.Score);
            entries.Insert(at < 0 ? entries.Count : at, entry);
            if (entries.Count > maxEntries)
                entries.RemoveAt(maxEntries);
        }
    }

    public class OnlineDataSyncManager : GameComponent
    {
        public OnlineDataSyncManager(int playerIndex, Game game) : base(game)
        {
        }

        public void start(SignedInGamer gamer, TopScoreListContainer scores)
        {
        }

        /// <summary>
        /// Nothing is running, so it stops at once and calls callback when there is one.
        /// </summary>
        public void stop(Action callback, bool waitForFinish)
        {
            if (callback != null)
                callback();
        }
    }
}
