/*
 * Holds string constants for a leaderboard ID and the app package name.
 */
using UnityEngine;

public static class GPGS {
	public const string leaderboard_high_score = "LEADERBOARD_ID_PLACEHOLDER";
	public const string package_name = "com.PelvoTec.RoadRaceFighter";
}
