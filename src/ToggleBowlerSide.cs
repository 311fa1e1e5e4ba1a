using UnityEngine;

// The side of the stumps the bowler bowls from; the non-striker stands on the other.
public class ToggleBowlerSide : MonoBehaviour
{
    public static ToggleBowlerSide instance;

    public bool isBatsmanAtRight = true;

    void Awake()
    {
        instance = this;
    }

    public void LeftSide()
    {
        isBatsmanAtRight = true;
        OpponentBatsman.instance.ResetEverything();
    }

    public void RightSide()
    {
        isBatsmanAtRight = false;
        OpponentBatsman.instance.ResetEverything();
    }
}
