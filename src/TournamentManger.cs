using UnityEngine;

public class TournamentManger : MonoBehaviour
{
    public static TournamentManger instance;

    public bool WonPrevMatch;

    void Awake()
    {
        instance = this;
        // behaviour: issue 3
    }
}
