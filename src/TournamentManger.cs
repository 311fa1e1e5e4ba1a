using UnityEngine;

public class TournamentManger : MonoBehaviour
{
    public static TournamentManger instance;

    // the player won the tournament's last match (kept in PlayerPrefs "FirstTeamPlayed" between matches)
    public bool WonPrevMatch;

    void Awake()
    {
        instance = this;
        WonPrevMatch = PlayerPrefs.GetString("FirstTeamPlayed") == "true";
    }
}
