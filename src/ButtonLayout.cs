/*
 * Holds the Rewired action name that each of the four face buttons triggers, with preset layouts.
 * Each preset property builds a new struct on every read, so a caller can change its copy without
 * altering the preset.
 */
using UnityEngine;
using RewiredConsts;

public struct ButtonLayout
{
    /// <summary>
    /// All four buttons get empty strings instead of null.
    /// </summary>
    public static ButtonLayout Empty => new ButtonLayout()
    {
        bottomButtonAction = "",
        leftButtonAction = "",
        rightButtonAction = "",
        topButtonAction = "",
    };

    /// <summary>
    /// Bottom and right jump; left and top trigger the action.
    /// </summary>
    public static ButtonLayout TypeA => new ButtonLayout()
    {
        bottomButtonAction = ReConsts.Action.JUMP_NAME,
        rightButtonAction = ReConsts.Action.JUMP_NAME,
        leftButtonAction = ReConsts.Action.ACTION_NAME,
        topButtonAction = ReConsts.Action.ACTION_NAME,
    };

    /// <summary>
    /// Bottom and left jump; right and top trigger the action.
    /// </summary>
    public static ButtonLayout TypeB => new ButtonLayout()
    {
        bottomButtonAction = ReConsts.Action.JUMP_NAME,
        rightButtonAction = ReConsts.Action.ACTION_NAME,
        leftButtonAction = ReConsts.Action.JUMP_NAME,
        topButtonAction = ReConsts.Action.ACTION_NAME,
    };

    /// <summary>
    /// Left and top jump; bottom and right trigger the action.
    /// </summary>
    public static ButtonLayout TypeC => new ButtonLayout()
    {
        bottomButtonAction = ReConsts.Action.ACTION_NAME,
        rightButtonAction = ReConsts.Action.ACTION_NAME,
        leftButtonAction = ReConsts.Action.JUMP_NAME,
        topButtonAction = ReConsts.Action.JUMP_NAME,
    };

    /// <summary>
    /// Right and top jump; bottom and left trigger the action.
    /// </summary>
    public static ButtonLayout TypeD => new ButtonLayout()
    {
        bottomButtonAction = ReConsts.Action.ACTION_NAME,
        rightButtonAction = ReConsts.Action.JUMP_NAME,
        leftButtonAction = ReConsts.Action.ACTION_NAME,
        topButtonAction = ReConsts.Action.JUMP_NAME,
    };

    public string bottomButtonAction;
    public string leftButtonAction;
    public string rightButtonAction;
    public string topButtonAction;
}
