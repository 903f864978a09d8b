/*
 * Shows interstitial and rewarded ads through the Advertisement API, with an Instance found on
 * first use the same way AudioManager does. The rewarded video's result arrives through the
 * callback set in ShowOptions, and the WatchToSkip reward ends the level through
 * LevelManager.Instance.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public enum RewardType
{
    WatchToSkip
}

public class UnityAdsManager : MonoBehaviour
{
    static private UnityAdsManager _instance = null;

    static public UnityAdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(UnityAdsManager)) as UnityAdsManager;
            }
            return _instance;
        }
    }

    public void ShowInterstitialAds()
    {
        Advertisement.Show("video", new ShowOptions());
    }

    // Gives the reward only for a video watched to the end.
    public void ShowRewardedVideo(RewardType reward)
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished && reward == RewardType.WatchToSkip)
            {
                // This runs inside Advertisement.Show's callback, so it depends on a LevelManager
                // being in the current scene.
                LevelManager.Instance.LevelCompleted();
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }
}
