// Stand-in for the Unity engine's particle system: a plain data holder recording whether it plays
// and how many particles it was asked to emit.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
        public partial struct MainModule
        {
            internal ParticleSystem system;
            public float duration { get => system.durationValue; set => system.durationValue = value; }
        }

        public partial struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
        }

        float durationValue = 5f;
        bool emissionEnabled = true;

        public MainModule main => new MainModule { system = this };
        public EmissionModule emission => new EmissionModule { system = this };
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in only: particles emitted through Emit.</summary>
        public int Emitted { get; private set; }

        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => Play();
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => Stop();
        public void Pause() => isPlaying = false;
        public void Clear() { }
        public void Emit(int count) => Emitted += count;
    }
}
