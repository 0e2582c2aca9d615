// Stand-in for Platformer PRO (TimeManager): plain stand-in, the game's pause. Pausing stops scaled
// time and unpausing restores the scale it had.
using UnityEngine;

namespace PlatformerPro
{
    public class TimeManager
    {
        public static TimeManager Instance { get; } = new TimeManager();

        float scaleBeforePause = 1f;
        bool paused;

        static TimeManager() => Engine.Resetting += () => Instance.paused = false;

        public void Pause(bool pauseAudio)
        {
            if (paused) return;
            paused = true;
            scaleBeforePause = Time.timeScale;
            Time.timeScale = 0f;
        }

        public void UnPause(bool unpauseAudio)
        {
            if (!paused) return;
            paused = false;
            Time.timeScale = scaleBeforePause;
        }
    }
}
