// Stand-in for the Unity engine's audio module (AudioSource, AudioClip): plain data holders.
// AudioSource records what it was told to play (it plays only with a clip); nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public float time { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in only: how many times Play or PlayOneShot was called.</summary>
        public int PlayCount { get; private set; }

        public void Play() { isPlaying = clip != null; PlayCount++; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => PlayCount++;
        public void Stop() { isPlaying = false; time = 0f; }
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
    }
}
