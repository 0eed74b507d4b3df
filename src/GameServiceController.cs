using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace Plugin
{
    /// <summary>
    /// Ids the game uses on a game service.
    /// </summary>
    public class GameServiceConfig
    {
        public string leaderboardID = GPGS.leaderboard_high_score;
        /// <summary>
        /// Road achievements, in the order Global_Utils reads them: City, Dark, Desert, Jungle, Snow,
        /// Sunset.
        /// </summary>
        public string[] lstAchievementID =
        {
            "achievement_road_city", "achievement_road_dark", "achievement_road_desert",
            "achievement_road_jungle", "achievement_road_snow", "achievement_road_sunset"
        };
    }

    /// <summary>
    /// Sign-in, road achievements and the leaderboard panel. Kept across scene loads, so the
    /// sign-in lasts the session.
    /// </summary>
    [Prefab("GameServiceController", true)]
    public class GameServiceController : Singleton<GameServiceController>
    {
        public static GameServiceController instance
        {
            get { return Instance; }
        }

        public GameServiceConfig googlePlayService = new GameServiceConfig();
        public GameServiceConfig gameCenter = new GameServiceConfig();

        [HideInInspector]
        public bool isLogin;
        [HideInInspector]
        public string NameUserLocal;

        /// <summary>
        /// On success the road unlocks are read from the player's achievements.
        /// </summary>
        public void Login()
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (!success)
                {
                    return;
                }
                isLogin = true;
                NameUserLocal = Social.localUser.userName;
                Social.LoadAchievements((IAchievement[] achievements) =>
                {
                    Global_Utils.AddNewRoadServices(achievements);
                });
            });
        }

        public void ShowLeaderboard()
        {
            MainMenu.Instance.leaderboard.LoadLeaderBoardData();
        }

        public void ReportAchievement(string id, double progress)
        {
            Social.ReportProgress(id, progress, (bool success) =>
            {
                Debug.Log("ReportAchievement " + id + ": " + success);
            });
        }
    }
}
