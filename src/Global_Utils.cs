/*
 * Keeps a shared cache of which road achievements the signed-in player has completed, and reports
 * road unlocks to the game service. AddNewRoadServices fills lstRoadServices once from an
 * achievement list by matching each ID against the first six entries of the Google Play service's
 * achievement IDs. GetUnlockRoad then reads that cache by road name. ActionUnLockAchievement goes
 * the other way, mapping a road name back to its ID and reporting it. The road names and the index
 * order 0 to 5 must agree in both directions.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using Plugin;

public class Global_Utils
{
    /// <summary>
    /// Static, so the cache lives for the whole session and is shared by every caller; it stays
    /// empty until AddNewRoadServices runs.
    /// </summary>
    public static List<RoadAchievementDTO> lstRoadServices = new List<RoadAchievementDTO>();

    public Global_Utils()
    {
    }

    public static void AddNewRoadServices(IAchievement[] achievements)
    {
        // The cache is filled only once: a later call finds a non-empty list and does nothing,
        // even if achievement states have changed since.
        if (lstRoadServices.Count <= 0)
        {
            for (int i = 0; i < achievements.Length; i++)
            {
                RoadAchievementDTO road = null;
                // For example, a completed achievement whose id equals lstAchievementID[2] becomes
                // ("RoadDesert", true). An id that appears twice in the input is stored twice.
                if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[0])
                {
                    road = new RoadAchievementDTO("RoadCity", achievements[i].completed);
                }
                else if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[1])
                {
                    road = new RoadAchievementDTO("RoadDark", achievements[i].completed);
                }
                else if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[2])
                {
                    road = new RoadAchievementDTO("RoadDesert", achievements[i].completed);
                }
                else if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[3])
                {
                    road = new RoadAchievementDTO("RoadJungle", achievements[i].completed);
                }
                else if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[4])
                {
                    road = new RoadAchievementDTO("RoadSnow", achievements[i].completed);
                }
                else if (achievements[i].id == GameServiceController.instance.googlePlayService.lstAchievementID[5])
                {
                    road = new RoadAchievementDTO("RoadSunset", achievements[i].completed);
                }
                // Achievements that are not road achievements are not stored.
                if (road != null)
                {
                    lstRoadServices.Add(road);
                }
            }
        }
    }

    public static bool GetUnlockRoad(string Name)
    {
        for (int i = 0; i < lstRoadServices.Count; i++)
        {
            if (lstRoadServices[i].Name == Name)
            {
                return lstRoadServices[i].UnLock;
            }
        }
        // Unknown names, and any name asked for before the cache is filled, read as locked.
        return false;
    }

    public static void ActionUnLockAchievement(string keyRoad)
    {
        // A null or unrecognised key reports nothing. Reporting also leaves lstRoadServices as it
        // was, so GetUnlockRoad keeps returning the cached state.
        if (keyRoad != null)
        {
            switch (keyRoad)
            {
                case "RoadCity":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[0], 100);
                    break;

                case "RoadDark":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[1], 100);
                    break;

                case "RoadDesert":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[2], 100);
                    break;

                case "RoadJungle":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[3], 100);
                    break;

                case "RoadSnow":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[4], 100);
                    break;

                case "RoadSunset":
                    GameServiceController.instance.ReportAchievement(GameServiceController.instance.googlePlayService.lstAchievementID[5], 100);
                    break;

            }
        }
    }
}
