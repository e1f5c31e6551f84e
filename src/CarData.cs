using UnityEngine;

/// <summary>
/// One character (car) and its stats.
/// </summary>
[System.Serializable]
public class CharInfo
{
    public GameObject prefab;
    public float nowSpeed;
    public float nowBoosterPower;
    public float nowWeaponDistance;
    public int nowWeaponCnt;
}

/// <summary>
/// The characters of one theme.
/// </summary>
[System.Serializable]
public class ThemeCharInfo
{
    public CharInfo[] chars;
}

/// <summary>
/// Holds the characters of every theme.
/// </summary>
public class CarData : MonoBehaviour
{
    public static CarData instance;

    /// <summary>
    /// In ThemeType order.
    /// </summary>
    public ThemeCharInfo[] themes;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public CharInfo[] GetCharInfo(ThemeType themeType)
    {
        return themes[(int)themeType].chars;
    }
}
