// Stand-in for Platformer PRO (TimeManager): plain stand-in, the game's pause. Pausing stops scaled
// time and unpausing restores the scale it had.
using UnityEngine;

namespace PlatformerPro
{
    public class TimeManager
    {
        public static TimeManager Instance { get; } = new TimeManager();

        float scaleBeforePause = 1f;

        static TimeManager() => Engine.Resetting += () => Instance.Paused = false;

        public bool Paused { get; private set; }

        public void Pause(bool pauseAudio)
        {
            if (Paused) return;
            Paused = true;
            scaleBeforePause = Time.timeScale;
            Time.timeScale = 0f;
        }

        public void UnPause(bool unpauseAudio)
        {
            if (!Paused) return;
            Paused = false;
            Time.timeScale = scaleBeforePause;
        }
    }
}
