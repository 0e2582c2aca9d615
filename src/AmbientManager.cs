using UnityEngine;

/// <summary>
/// Lets the ambient areas choose the music until it is turned off, as the final ending does to
/// play its own.
/// </summary>
public class AmbientManager : MonoBehaviour
{
    public static AmbientManager instance;

    public bool AmbientMusicEnabled { get; private set; } = true;

    private void Awake()
    {
        instance = this;
    }

    public void DisableAmbientMusic()
    {
        AmbientMusicEnabled = false;
        MusicDirector.StopMusic();
    }
}
