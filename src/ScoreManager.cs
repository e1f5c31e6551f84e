using UnityEngine;

/// <summary>
/// Counts crushed obstacles and holds the score per meter.
/// </summary>
public class ScoreManager : MonoBehaviour
{
    public static ScoreManager instance;

    public int crushCnt;

    /// <summary>
    /// Score per meter: 2, and 4 while boosting.
    /// </summary>
    public float meterValue = 2;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public void AddCrushCnt()
    {
        crushCnt++;
    }
}
