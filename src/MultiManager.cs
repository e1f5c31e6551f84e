using UnityEngine;

/// <summary>
/// The room: idArrays gives the slot (0 to 5) of each Photon player ID.
/// </summary>
public class MultiManager : MonoBehaviour
{
    public static MultiManager instance;

    public int[] idArrays;

    private void Awake()
    {
        if (instance == null) instance = this;
    }
}
