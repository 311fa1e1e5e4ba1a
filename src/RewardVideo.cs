/*
 * Shows the rewarded video only once StartingAd is set and Unity Ads reports the placement ready.
 * StartingAd is cleared before the show, so one request gives one ad, and the result goes to
 * ProfileManager.HandleShowResult.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class RewardVideo : MonoBehaviour
{
    public static RewardVideo instance;

    public string placementId = "rewardedVideo";

    // set when the player asks for the rewarded ad (ProfileManager.ShowRewardedAd)
    public bool StartingAd;

    void Awake()
    {
        instance = this;
    }

    public void ShowAd()
    {
        if (!StartingAd || !Advertisement.IsReady(placementId))
        {
            Debug.Log("Rewarded video not ready");
            return;
        }
        StartingAd = false;

        ShowOptions options = new ShowOptions();
        options.resultCallback = ProfileManager.instance.HandleShowResult;
        Advertisement.Show(placementId, options);
    }
}
