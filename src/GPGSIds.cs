/*
 * Holds leaderboard identifier strings as compile-time constants, so callers refer to each
 * leaderboard by field name.
 */
using UnityEngine;


public static class GPGSIds
{
    #region LEADERBOARD_IDS
    public const string leaderboard_best_run = "YOUR_LEADERBOARD_BEST_RUN_ID";
    public const string leaderboard_total_meters = "YOUR_LEADERBOARD_TOTAL_METERS_ID";
    public const string leaderboard_night_scores = "YOUR_LEADERBOARD_NIGHT_SCORES_ID";
    #endregion
}
