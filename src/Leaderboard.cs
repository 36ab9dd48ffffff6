using UnityEngine;

/// <summary>
/// Signs the local user in and reports and shows the career high score through Unity's Social API.
/// </summary>
public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance;

    public string leaderboardId = "highscore";

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        Social.localUser.Authenticate((bool success) => { });
    }

    public void ShowLeaderboard()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    Social.ShowLeaderboardUI();
                }
            });
        }
    }

    public void ReportScore(long score)
    {
        Social.ReportScore(score, leaderboardId, (bool success) => { });
    }
}
