using UnityEngine;

/// <summary>
/// Pays the coins of a watched video.
/// </summary>
public class UIRewardManager : MonoBehaviour
{
    public static UIRewardManager instance;

    /// <summary>
    /// Coins for a video watched from each window, in WindowType order.
    /// </summary>
    public int[] videoRewards;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public void RewardCoin(WindowType windowType, bool isDouble)
    {
        int _coin = videoRewards[(int)windowType];
        Player.instance.coin += isDouble ? _coin * 2 : _coin;
    }
}
