// Stand-in for Rewired's ReInput: plain stand-in. One player ("Player", id 0) with the default maps
// of the input manager data, the keyboard, and the joysticks the host or a test connects
// (stand-in-only ConnectJoystick/DisconnectJoystick). Engine.Reset releases every key and button
// and unplugs the joysticks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rewired
{
    public class ControllerStatusChangedEventArgs : EventArgs
    {
        public ControllerStatusChangedEventArgs(string name, int controllerId, ControllerType controllerType)
        {
            this.name = name;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
        }

        public string name { get; }
        public int controllerId { get; }
        public ControllerType controllerType { get; }
    }

    public static class ReInput
    {
        public const string DataPath = "Rewired/InputManager";

        static InputManagerData data;
        static Player player;

        public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
        public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;

        static ReInput()
        {
            Engine.Resetting += () =>
            {
                controllers.Keyboard.ReleaseAll();
                foreach (var joystick in controllers.Joysticks.ToList()) controllers.DisconnectJoystick(joystick);
            };
        }

        static InputManagerData Data => data ?? (data = Resources.Load<InputManagerData>(DataPath));

        public static bool isReady => Data != null;
        public static PlayerHelper players { get; } = new PlayerHelper();
        public static MappingHelper mapping { get; } = new MappingHelper();
        public static ControllerHelper controllers { get; } = new ControllerHelper();

        public class PlayerHelper
        {
            /// <summary>
            /// The count is fixed at one, and GetPlayer below answers only id 0. In Rewired the
            /// count is the number of players set up in the input manager.
            /// </summary>
            public int playerCount => 1;
            public Player GetPlayer(int playerId) => playerId == 0 ? player ?? (player = new Player(0, "Player", Data.maps)) : null;
        }

        public class MappingHelper
        {
            public InputAction GetAction(int actionId) => Data.actions.FirstOrDefault(a => a.id == actionId);
            public InputAction GetAction(string actionName) => Data.actions.FirstOrDefault(a => a.name == actionName);
            public InputLayout GetJoystickLayout(int layoutId) => Data.joystickLayouts.FirstOrDefault(l => l.id == layoutId);
            public InputLayout GetKeyboardLayout(int layoutId) => Data.keyboardLayouts.FirstOrDefault(l => l.id == layoutId);
        }

        public class ControllerHelper
        {
            readonly List<Joystick> joysticks = new List<Joystick>();
            int nextJoystickId;

            public Keyboard Keyboard { get; } = new Keyboard { name = "Keyboard" };
            public IList<Joystick> Joysticks => joysticks;
            public int joystickCount => joysticks.Count;

            /// <summary>Stand-in only: plugs a joystick in; it is assigned to the player.</summary>
            public Joystick ConnectJoystick(string name = "Gamepad")
            {
                var joystick = new Joystick { id = nextJoystickId++, name = name };
                joysticks.Add(joystick);
                ControllerConnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(name, joystick.id, ControllerType.Joystick));
                return joystick;
            }

            /// <summary>Stand-in only: unplugs a joystick.</summary>
            public void DisconnectJoystick(Joystick joystick)
            {
                if (!joysticks.Remove(joystick)) return;
                ControllerDisconnectedEvent?.Invoke(new ControllerStatusChangedEventArgs(joystick.name, joystick.id, ControllerType.Joystick));
            }
        }
    }
}
