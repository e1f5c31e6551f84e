using UnityEngine;

/// <summary>
/// The star (1 to 5) of each character of one theme.
/// </summary>
[System.Serializable]
public class ThemeCharStar
{
    public int[] stars;
}

/// <summary>
/// The player's progress: coins and each character's star.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player instance;

    public int coin;

    /// <summary>
    /// In ThemeType order.
    /// </summary>
    public ThemeCharStar[] charStars;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public int GetCharStarPerLevel(ThemeType themeType, int charNum)
    {
        return charStars[(int)themeType].stars[charNum];
    }
}
