// Stand-in for the Play Games SDK (GooglePlayGames): a plain local stand-in. It signs in a local
// player, keeps reported scores and achievement progress in memory, and answers leaderboard and
// profile queries from them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart { TopScores, PlayerCentered }
    public enum LeaderboardCollection { Public, Social }
    public enum LeaderboardTimeSpan { Daily, Weekly, AllTime }
    public enum CommonStatusCodes { Success, Error }
    public enum Gravity { TOP, BOTTOM, CENTER }
    public class PlayerStats { }

    public class LeaderboardScoreData
    {
        public IScore[] Scores { get; internal set; }
    }

    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() { return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace GooglePlayGames.OurUtils
{
    public static class Logger { }
}

namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform : ISocialPlatform
    {
        class Profile : ILocalUser
        {
            public string userName { get; set; }
            public string id { get; set; }
            /// <summary>
            /// The profile image is always null in this stub.
            /// </summary>
            public Texture2D image { get { return null; } }
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                // Authentication always succeeds at once, with no sign-in screen.
                authenticated = true;
                callback(true);
            }
        }

        class Score : IScore
        {
            public string leaderboardID { get; set; }
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }
        }

        class Achievement : IAchievement
        {
            public string id { get; set; }
            public double percentCompleted { get; set; }
            public bool completed { get { return percentCompleted >= 100; } }
        }

        class Board : ILeaderboard
        {
            public string id { get; set; }
            public UnityEngine.SocialPlatforms.Range range { get; set; }
            public IScore localUserScore { get; set; }
            public IScore[] scores { get; set; }

            public void LoadScores(Action<bool> callback)
            {
                IScore[] all = Instance.Ranked(id);
                localUserScore = all.FirstOrDefault(s => s.userID == Instance.m_LocalUser.id);
                scores = all.Skip(Math.Max(0, range.from - 1)).Take(range.count).ToArray();
                callback(true);
            }
        }

        static PlayGamesPlatform s_Instance;

        public static bool DebugLogEnabled { get; set; }

        /// <summary>The name the local player signs in with.</summary>
        public static string LocalUserName = "Player";

        readonly Profile m_LocalUser = new Profile { id = "local", userName = LocalUserName };
        readonly Dictionary<string, string> m_Names = new Dictionary<string, string>();
        readonly Dictionary<string, Dictionary<string, long>> m_Boards = new Dictionary<string, Dictionary<string, long>>();
        readonly Dictionary<string, Achievement> m_Achievements = new Dictionary<string, Achievement>();

        static PlayGamesPlatform()
        {
            Engine.OnReset += () => s_Instance = null;
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new PlayGamesPlatform();
                }
                return s_Instance;
            }
        }

        /// <summary>
        /// The configuration is ignored in this stub.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser { get { return m_LocalUser; } }

        /// <summary>Keeps a player's best score on a leaderboard; the local player's reports come here.</summary>
        public void SubmitScore(string userId, string userName, long score, string board)
        {
            Dictionary<string, long> scores;
            if (!m_Boards.TryGetValue(board, out scores))
            {
                m_Boards[board] = scores = new Dictionary<string, long>();
            }
            long old;
            scores[userId] = scores.TryGetValue(userId, out old) ? Math.Max(old, score) : score;
            m_Names[userId] = userName;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            SubmitScore(m_LocalUser.id, m_LocalUser.userName, score, board);
            // The score is kept in memory, with the best one kept per player. The callback reports
            // whether the local user is authenticated, not whether any server accepted the score.
            callback(m_LocalUser.authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            m_Achievements[achievementID] = new Achievement { id = achievementID, percentCompleted = progress };
            callback(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback) { callback(m_Achievements.Values.ToArray<IAchievement>()); }

        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            // Only IDs that have submitted a score come back; other IDs are left out of the array.
            callback(userIDs.Where(m_Names.ContainsKey).Select(id => (IUserProfile)new Profile { id = id, userName = m_Names[id] }).ToArray());
        }

        public ILeaderboard CreateLeaderboard() { return new Board(); }

        IScore[] Ranked(string board)
        {
            Dictionary<string, long> scores;
            if (!m_Boards.TryGetValue(board ?? string.Empty, out scores))
            {
                return new IScore[0];
            }
            int rank = 0;
            return scores.OrderByDescending(s => s.Value).Select(s => (IScore)new Score { leaderboardID = board, userID = s.Key, value = s.Value, rank = ++rank }).ToArray();
        }

        /// <summary>The top rows, or the rows around the local player.</summary>
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection, LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            // collection and timeSpan are ignored, so every query reads the same single board.
            IScore[] all = Ranked(leaderboardId);
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered)
            {
                int mine = Array.FindIndex(all, s => s.userID == m_LocalUser.id);
                // If the local player has no score, mine is -1, so first becomes 0 and the top
                // rows come back.
                first = Math.Max(0, Math.Min(mine - rowCount / 2, all.Length - rowCount));
            }
            callback(new LeaderboardScoreData { Scores = all.Skip(first).Take(rowCount).ToArray() });
        }

        /// <summary>
        /// This only logs the ID and shows no leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("ShowLeaderboardUI " + leaderboardId); }
    }
}
