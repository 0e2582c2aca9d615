// Stand-in for Rewired's input manager data: plain stand-in. The actions, layouts and default maps set up for the
// game, read from the Resources asset "Rewired/InputManager".
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    [Serializable]
    public class InputAction
    {
        public int id;
        public string name;
    }

    [Serializable]
    public class InputLayout
    {
        public int id;
        public string name;
    }

    public class InputManagerData : ScriptableObject
    {
        public List<InputAction> actions;
        public List<InputLayout> keyboardLayouts;
        public List<InputLayout> joystickLayouts;
        public List<ControllerMap> maps;
    }
}
