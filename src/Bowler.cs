using UnityEngine;

// The bowler prefab; instance is the live one.
public class Bowler : MonoBehaviour
{
    public static Bowler instance;

    public BowlerType currentBowler;
    public bool CanBowl;
    public bool isAIBowlPosSelected;

    Transform ball;

    void Awake()
    {
        instance = this;
    }

    public void SetBall(Transform ball)
    {
        this.ball = ball;
    }

    public void TakeBowlingAction()
    {
        // behaviour: issue 4
    }

    public void DisableTrail()
    {
        // behaviour: issue 4
    }

    public void ReturnToMainPosition()
    {
        // behaviour: issue 4
    }

    public void ResetBowlPower()
    {
        // behaviour: issue 4
    }

    public void SetAllToDefault()
    {
        // behaviour: issue 4
    }
}
