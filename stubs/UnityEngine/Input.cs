// Stand-in for the Unity engine's legacy Input: plain stand-in for the keyboard. The host or a test
// presses a key (stand-in-only Press); it reads as down during the next frame, as a device is
// sampled at the start of a frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly Dictionary<KeyCode, int> downFrames = new Dictionary<KeyCode, int>();

        static Input() => Engine.Resetting += downFrames.Clear;

        public static void Press(KeyCode key) => downFrames[key] = Time.frameCount + 1;

        public static bool GetKeyDown(KeyCode key) => downFrames.TryGetValue(key, out int frame) && frame == Time.frameCount;
    }
}
