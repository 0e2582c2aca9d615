// Stand-in for Rewired's Player: working over the stand-in devices. An action is pressed when an
// element bound to it in an enabled map is pressed on the keyboard or on a connected joystick; its
// axis adds the bound axes (negated when inverted) and the bound buttons (signed by their pole).
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    /// <summary>
    /// Bindings pairs each action-bound element of the player's enabled maps with every device of
    /// that map's controller type. The button queries succeed if any pair reports the state, and
    /// GetAxis sums over all the pairs.
    /// </summary>
    public class Player
    {
        public int id { get; }
        public string name { get; }
        public ControllerHelper controllers { get; }

        internal Player(int id, string name, List<ControllerMap> maps)
        {
            this.id = id;
            this.name = name;
            controllers = new ControllerHelper(maps);
        }

        IEnumerable<(Controller controller, ActionElementMap map)> Bindings(int actionId) =>
            controllers.maps.All.Where(m => m.enabled).SelectMany(m => m.ElementMapsWithAction(actionId)
                .SelectMany(e => Devices(m.controllerType).Select(c => (c, e))));

        /// <summary>
        /// Every connected joystick counts for every player here, unlike Rewired, which reads only
        /// the controllers assigned to the player. Vibration likewise goes to all joysticks.
        /// </summary>
        static IEnumerable<Controller> Devices(ControllerType type) =>
            type == ControllerType.Keyboard ? new Controller[] { ReInput.controllers.Keyboard } : ReInput.controllers.Joysticks.Cast<Controller>();

        public bool GetButton(int actionId) => Bindings(actionId).Any(b => b.controller.GetButton(b.map.elementIdentifierName));
        public bool GetButtonDown(int actionId) => Bindings(actionId).Any(b => b.controller.GetButtonDown(b.map.elementIdentifierName));
        public bool GetButtonUp(int actionId) => Bindings(actionId).Any(b => b.controller.GetButtonUp(b.map.elementIdentifierName));
        public bool GetAnyButton() => Devices(ControllerType.Keyboard).Concat(Devices(ControllerType.Joystick)).Any(c => c.GetAnyButton());
        public bool GetAnyButtonDown() => Devices(ControllerType.Keyboard).Concat(Devices(ControllerType.Joystick)).Any(c => c.GetAnyButtonDown());

        public float GetAxis(int actionId) => Bindings(actionId).Sum(b => b.map.elementType == ControllerElementType.Axis
            ? b.controller.GetAxis(b.map.elementIdentifierName) * (b.map.invert ? -1f : 1f)
            : b.controller.GetButton(b.map.elementIdentifierName) ? (b.map.axisContribution == Pole.Positive ? 1f : -1f) : 0f);

        public void SetVibration(int motorIndex, float motorLevel)
        {
            foreach (var joystick in ReInput.controllers.Joysticks) joystick.SetVibration(motorIndex, motorLevel);
        }

        public void StopVibration()
        {
            foreach (var joystick in ReInput.controllers.Joysticks) joystick.StopVibration();
        }

        public class ControllerHelper
        {
            internal ControllerHelper(List<ControllerMap> maps) { this.maps = new MapHelper(maps); }

            public MapHelper maps { get; }
            public int joystickCount => ReInput.controllers.joystickCount;
            public IList<Joystick> Joysticks => ReInput.controllers.Joysticks;
        }

        public class MapHelper
        {
            internal readonly List<ControllerMap> All;

            internal MapHelper(List<ControllerMap> maps) { All = maps; }

            public IEnumerable<ControllerMap> GetMaps(ControllerType controllerType) => All.Where(m => m.controllerType == controllerType);

            public ControllerMap GetMap(ControllerType controllerType, int categoryId, int layoutId) =>
                All.FirstOrDefault(m => m.controllerType == controllerType && m.categoryId == categoryId && m.layoutId == layoutId);

            public void GetAxisMapsWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps, List<ActionElementMap> results) =>
                Find(controllerType, actionId, skipDisabledMaps, ControllerElementType.Axis, results);

            public void GetButtonMapsWithAction(ControllerType controllerType, int actionId, bool skipDisabledMaps, List<ActionElementMap> results) =>
                Find(controllerType, actionId, skipDisabledMaps, ControllerElementType.Button, results);

            void Find(ControllerType controllerType, int actionId, bool skipDisabledMaps, ControllerElementType elementType, List<ActionElementMap> results)
            {
                results.Clear();
                results.AddRange(GetMaps(controllerType).Where(m => m.enabled || !skipDisabledMaps)
                    .SelectMany(m => m.ElementMapsWithAction(actionId)).Where(e => e.elementType == elementType));
            }
        }
    }
}
