using UnityEngine;

/// <summary>
/// The clips of one sound group.
/// </summary>
[System.Serializable]
public class SfxGroup
{
    public AudioClip[] clips;
}

/// <summary>
/// Plays sound effects by group and index.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public AudioSource sfxSource;
    public SfxGroup[] sfxGroups;

    private void Awake()
    {
        if (instance == null) instance = this;
    }

    public void PlaySfx(int group, int index)
    {
        sfxSource.PlayOneShot(sfxGroups[group].clips[index]);
    }

    /// <summary>
    /// A clip of group 0.
    /// </summary>
    public void PlaySfx(int index)
    {
        PlaySfx(0, index);
    }
}
