// Stand-in for the Unity engine's particle system: the emission rate and looping, held as data.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public partial struct MainModule
        {
            public bool loop { get => system.looping; set => system.looping = value; }
        }

        public partial struct EmissionModule
        {
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }

        /// <summary>A value that may vary over time; here always a constant.</summary>
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant) { this.constant = constant; }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        bool looping = true;
        MinMaxCurve rateOverTime = 10f;
    }
}
