// Stand-in for the Unity engine's audio: plain data holders. AudioClip is a blank placeholder
// carrying its name; AudioSource holds the clip it would play.
namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
    }
}
