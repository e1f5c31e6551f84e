using UnityEngine;

/// <summary>
/// Holds the current game mode.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager instance;

    public GameMode gameMode;

    private void Awake()
    {
        if (instance == null) instance = this;
    }
}
