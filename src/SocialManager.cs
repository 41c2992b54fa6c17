/*
 * Keeps the first instance as Instance and sends PlayFabManager's highScoreHunter to
 * leaderboardHunterId through Social.ReportScore, logging only whether the report succeeded.
 */
using UnityEngine;

/// <summary>
/// Reports the player's scores to the leaderboards.
/// </summary>
public class SocialManager : MonoBehaviour
{
    public static SocialManager Instance;

    public string leaderboardHunterId = "leaderboard_hunter";

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
    }

    public void PostToLeaderboardHunter()
    {
        Social.ReportScore(PlayFabManager.Instance.highScoreHunter, leaderboardHunterId, (bool success) =>
        {
            Debug.Log("SocialManager->PostToLeaderboardHunter " + success);
        });
    }
}
