using UnityEngine;

/// <summary>
/// Holds the game's current state.
/// </summary>
public class PlayManager : MonoBehaviour
{
    public static PlayManager instance;

    /// <summary>
    /// True once the application is quitting.
    /// </summary>
    public static bool isQuit = false;

    public MainState mainState;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    private void OnApplicationQuit()
    {
        isQuit = true;
    }
}
