using UnityEngine;

/// <summary>
/// Holds whether it is day or night.
/// </summary>
public class NightDayManager : MonoBehaviour
{
    public static NightDayManager instance;

    public bool isDay = true;

    private void Awake()
    {
        if (instance == null) instance = this;
    }
}
