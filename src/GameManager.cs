using UnityEngine;
using UnityEngine.UI;

// The match: one delivery after another, the innings and the result.
public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject runPanel;
    public GameObject nextBatsmanPanel;
    public Text nextBatsmanName;

    public bool NoBall;
    public bool FreeHit;
    public bool CanFreeHitReset;

    // the player's side bats first
    public bool IsFirstTeamPlayer;
    public bool forwickets;

    // the player's boundaries
    public int totalfours;
    public int totalsixes;

    // the player won the match
    public bool called;

    public bool IsRunPanelActive
    {
        set
        {
            runPanel.SetActive(value);
        }
    }

    void Awake()
    {
        instance = this;
    }

    public void ResetEverything()
    {
        // behaviour: issue 3
    }

    public void Reset()
    {
        // behaviour: issue 3
    }

    public void SetNextBatsman()
    {
        // behaviour: issue 3
    }

    public void ScoreCardManager()
    {
        // behaviour: issue 3
    }

    public void InningChange()
    {
        // behaviour: issue 3
    }
}
