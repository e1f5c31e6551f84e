using UnityEngine;

/// <summary>
/// Trigger of a multiplayer obstacle, held by ST_MObstacleInfo.
/// </summary>
public class MultiObstacleTrigger : MonoBehaviour
{
}
