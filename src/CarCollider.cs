using UnityEngine;

/// <summary>
/// The car's collision state; isInvincible is true while nothing can hurt it.
/// </summary>
public class CarCollider : MonoBehaviour
{
    public bool isInvincible = false;
}
