using UnityEngine;

public class RewardVideo : MonoBehaviour
{
    public static RewardVideo instance;

    public bool StartingAd;

    void Awake()
    {
        instance = this;
    }

    public void ShowAd()
    {
        // behaviour: issue 5
    }
}
