using UnityEngine;

public class TournamentManger : MonoBehaviour
{
    public static TournamentManger instance;

    // the player won the tournament match just played (GameManager sets it at the match's end, before the result sound reads it)
    public bool WonPrevMatch;

    void Awake()
    {
        // Each Awake overwrites it, so the last TournamentManger awoken wins.
        instance = this;
    }
}
