// Stand-in for the Unity engine's AudioLowPassFilter: a data holder of its cutoff frequency; nothing
// is heard.
namespace UnityEngine
{
    public class AudioLowPassFilter : Behaviour
    {
        public float cutoffFrequency { get; set; } = 5000f;
    }
}
