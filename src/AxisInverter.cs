/*
 * Inverts player 0's joystick axis and button mappings for the given actions. The constructor
 * gathers every matching ActionElementMap once and records each map's starting axis contribution.
 * Setting Inverted then writes the invert flag to all of them, along with a contribution chosen
 * from that recorded value. The recorded value never changes, so switching back restores the
 * starting contribution instead of flipping twice.
 */
using Rewired;
using System.Collections.Generic;

public class AxisInverter
{
    private struct AxisData
    {
        public Pole initialContribution;
        public ActionElementMap actionElementMap;
    }

    private bool inverted;
    public bool Inverted
    {
        get
        {
            return this.inverted;
        }
        set
        {
            if (this.inverted != value)
            {
                // Runs only when the value really changes, so assigning the current value again
                // leaves the maps untouched.
                UpdateAxesData(value);
                this.inverted = value;
            }
        }
    }


    private readonly List<AxisData> axisData = new List<AxisData>();

    public AxisInverter(params int[] actions)
    {
        ExtractElementMaps(actions);
    }

    private Pole Invert(Pole pole)
    {
        // Flips the underlying value, turning 0 into 1 and 1 into 0.
        return (Pole)(1 - (int)pole);
    }

    private void ExtractElementMaps(int[] actions)
    {
        Player player = ReInput.players.GetPlayer(0);
        List<ActionElementMap> result = new List<ActionElementMap>();
        for (int i = 0; i < actions.Length; i++)
        {
            // The same result list is passed to both lookups as the output buffer, and AddRangeBy
            // copies its maps into axisData after each one.
            player.controllers.maps.GetAxisMapsWithAction(ControllerType.Joystick, actions[i], false, result);
            AddRangeBy(result);
            player.controllers.maps.GetButtonMapsWithAction(ControllerType.Joystick, actions[i], false, result);
            AddRangeBy(result);
        }
    }

    private void AddRangeBy(List<ActionElementMap> actionElementMaps)
    {
        foreach (var actionElementMap in actionElementMaps)
        {
            this.axisData.Add(new AxisData()
            {
                initialContribution = actionElementMap.axisContribution,
                actionElementMap = actionElementMap
            });
        }
    }

    private void UpdateAxesData(bool invert)
    {
        foreach (var axis in this.axisData)
        {
            // AxisData is a struct, but actionElementMap holds a reference, so writing through the
            // loop copy changes the shared Rewired map.
            axis.actionElementMap.invert = invert;
            axis.actionElementMap.axisContribution = SelectContribution(axis.initialContribution, invert);
        }
    }

    private Pole SelectContribution(Pole initial, bool invert)
    {
        if (invert)
            return Invert(initial);
        return initial;
    }
}
