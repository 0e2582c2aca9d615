// Stand-in for Rewired's controllers (Keyboard, Joystick): plain stand-in devices whose buttons and
// axes the host or a test sets (stand-in-only Press, Release, SetAxis). A press is read as "down"
// during the next frame, as a device is sampled at the start of a frame.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public enum ControllerType { Keyboard, Mouse, Joystick, Custom }

    public abstract class Controller
    {
        class ElementState
        {
            public bool pressed;
            public int downFrame = -1, upFrame = -1;
            public float axis;
        }

        readonly Dictionary<string, ElementState> elements = new Dictionary<string, ElementState>();

        public int id { get; internal set; }
        public string name { get; internal set; }
        public abstract ControllerType type { get; }

        ElementState State(string element) =>
            elements.TryGetValue(element, out var state) ? state : elements[element] = new ElementState();

        public void Press(string element)
        {
            var state = State(element);
            if (!state.pressed) state.downFrame = Time.frameCount + 1;
            state.pressed = true;
        }

        public void Release(string element)
        {
            var state = State(element);
            if (state.pressed) state.upFrame = Time.frameCount + 1;
            state.pressed = false;
        }

        public void SetAxis(string element, float value) => State(element).axis = value;

        public bool GetButton(string element) => State(element).pressed;
        public bool GetButtonDown(string element) => State(element).downFrame == Time.frameCount;
        public bool GetButtonUp(string element) => State(element).upFrame == Time.frameCount;
        public float GetAxis(string element) => State(element).axis;
        public bool GetAnyButton() => elements.Values.Any(s => s.pressed);
        public bool GetAnyButtonDown() => elements.Values.Any(s => s.downFrame == Time.frameCount);

        internal void ReleaseAll() => elements.Clear();
    }

    public sealed class Keyboard : Controller
    {
        public override ControllerType type => ControllerType.Keyboard;

        public void Press(KeyCode key) => Press(key.ToString());
        public void Release(KeyCode key) => Release(key.ToString());
        public bool GetKey(KeyCode key) => GetButton(key.ToString());
        public bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
        public bool GetKeyUp(KeyCode key) => GetButtonUp(key.ToString());
    }

    public sealed class Joystick : Controller
    {
        public override ControllerType type => ControllerType.Joystick;

        /// <summary>The level of each motor it was last told to vibrate at.</summary>
        public float[] vibrationLevels { get; } = new float[2];

        public void SetVibration(int motorIndex, float motorLevel) => vibrationLevels[motorIndex] = motorLevel;
        public void StopVibration() => vibrationLevels[0] = vibrationLevels[1] = 0f;
    }
}
