using UnityEngine;

/// <summary>
/// A zone of the level with its own music; the AmbientTriggerer enters it when it stands inside the
/// zone's collider.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class AmbientArea : MonoBehaviour
{
    [SerializeField] private AudioClip music;
    [SerializeField] private float loopAt;

    /// <summary>
    /// Switches to this area's music, unless it is already playing or ambient music is off.
    /// </summary>
    public void EnterArea()
    {
        if (AmbientManager.instance.AmbientMusicEnabled && MusicDirector.CurrentClipName != music.name)
            MusicDirector.SwitchMusic(music, loopAt);
    }
}
