// Stand-in for Rewired's controller maps: plain stand-in. The bindings of actions to controller elements (by element
// name; a keyboard element is named after its KeyCode), as the input manager data lists them. Maps
// can be re-bound at run time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rewired
{
    public enum Pole { Positive = 0, Negative = 1 }
    public enum ControllerElementType { Axis, Button }

    [Serializable]
    public class ActionElementMap
    {
        public int actionId;
        public string elementIdentifierName;
        public ControllerElementType elementType = ControllerElementType.Button;
        public Pole axisContribution;
        public bool invert;
    }

    public struct ElementAssignment
    {
        public string elementIdentifierName;
        public int actionId;
        public Pole axisContribution;

        public ElementAssignment(string elementIdentifierName, int actionId, Pole axisContribution = Pole.Positive)
        {
            this.elementIdentifierName = elementIdentifierName;
            this.actionId = actionId;
            this.axisContribution = axisContribution;
        }
    }

    [Serializable]
    public class ControllerMap
    {
        public ControllerType controllerType;
        public int categoryId;
        public int layoutId;
        public bool enabled = true;
        public List<ActionElementMap> elements = new List<ActionElementMap>();

        public IEnumerable<ActionElementMap> AllMaps => elements;
        public IEnumerable<ActionElementMap> ButtonMaps => elements.Where(e => e.elementType == ControllerElementType.Button);
        public IEnumerable<ActionElementMap> AxisMaps => elements.Where(e => e.elementType == ControllerElementType.Axis);

        public IEnumerable<ActionElementMap> ElementMapsWithAction(int actionId) => elements.Where(e => e.actionId == actionId);

        public bool DeleteElementMapsWithAction(int actionId) => elements.RemoveAll(e => e.actionId == actionId) > 0;

        /// <summary>Binds the element to the action, in place of what it was bound to.</summary>
        public bool ReplaceOrCreateElementMap(ElementAssignment assignment)
        {
            var map = elements.FirstOrDefault(e => e.elementIdentifierName == assignment.elementIdentifierName);
            if (map == null) elements.Add(map = new ActionElementMap { elementIdentifierName = assignment.elementIdentifierName });
            map.actionId = assignment.actionId;
            map.axisContribution = assignment.axisContribution;
            return true;
        }
    }
}
