/*
 * Signs the local user in through Unity's Social API at start and ignores the result. Its methods
 * open the achievements or leaderboard screens on request.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;
public class GoogleUI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        Social.localUser.Authenticate((bool success) => {
        });
    }

    public void LoadAchievements()
    {
        Social.ShowAchievementsUI();
    }

    public void LoadLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }
}
