/*
 * Plays Heyzap rewarded video ads. The first instance becomes the static singleton, Start
 * initializes the SDK, registers the listener and fetches an ad, and Show records the requesting
 * window before playing. The listener uses that shared window type to grant coins only on a
 * completed view, and raises onMovieChanged after completed and incomplete results.
 */
using UnityEngine;
using Heyzap;

public class HeyzapManager : MonoBehaviour
{
    public static HeyzapManager instance;

    public delegate void MovieChange();
    public static event MovieChange onMovieChanged;

    /// <summary>
    /// Static because the listener delegate is a field initializer, which cannot read instance
    /// fields.
    /// </summary>
    static WindowType windowType;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        HZIncentivizedAd.SetDisplayListener(listener);
        HZIncentivizedAd.Fetch();
    }

    HZIncentivizedAd.AdDisplayListener listener = delegate (string adState, string adTag)
    {
        if (adState.Equals("incentivized_result_complete"))
        {
            // The user has watched the entire video and should be given the reward.
            Debug.Log("incentivized_result_complete");
            UIRewardManager.instance.RewardCoin(windowType, false);
            if(onMovieChanged != null)
            {
                onMovieChanged();
            }
        }
        if (adState.Equals("incentivized_result_incomplete"))
        {
            // The user didn’t finish the video and should not be given the reward.
            Debug.Log("incentivized_result_incomplete");
            if (onMovieChanged != null)
            {
                onMovieChanged();
            }
        }
    };

    static Heyzap.HZIncentivizedAd.AdDisplayListener ul;

    public void Show(WindowType wType)
    {
        windowType = wType;
        // With no ad loaded nothing plays, yet windowType is still replaced.
        if (Heyzap.HZIncentivizedAd.IsAvailable())
        {
            Heyzap.HZIncentivizedAd.Show();
        }
    }
}
