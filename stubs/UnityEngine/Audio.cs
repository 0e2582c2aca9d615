// Stand-in for the Unity engine's audio: plain data holders. AudioClip is a blank placeholder
// carrying its name; AudioSource holds the clip it would play and whether it was told to.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = clip != null;
    }
}
