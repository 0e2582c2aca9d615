/*
 * Adapts on-screen UI buttons and one horizontal UI axis to the PlatformerPro input interface, so
 * the platformer reads these controls like any other input. Jump, run and pause come from the
 * three UIInputButton fields, and the horizontal axis comes from UIInputAxis. Each state getter
 * maps Down, then Pressed or a non-zero Value, then Up onto ButtonState in that priority. Vertical
 * and alternate axes, the action button, key configuration, and saving and loading are answered
 * with neutral values, some after logging an error.
 */
using UnityEngine;
using UnityEngine.Events;
public class UIInput : PlatformerPro.Input
{
    [Header("Buttons")]
    public UIInputButton jumpButton;
    public UIInputButton actionButton;
    public UIInputButton pauseButton;

    [Header("Axes")]
    public UIInputAxis horizontalAxis;

    /// <summary>
    /// The overlay hands itself to the UI input service as it wakes, so its readers find it.
    /// </summary>
    void Awake() => Bridavia.Core.Get<IUIInputService>().Input = this;

    #region Main Axes

    /// <summary>
    /// The axis has no analog value, so the float axis returns the digital one: -1, 0 or 1.
    /// </summary>
    public override float HorizontalAxis { get { return HorizontalAxisDigital; } }


    public override int HorizontalAxisDigital { get { return horizontalAxis.Value; } }

    public override PlatformerPro.ButtonState HorizontalAxisState
    {
        get
        {
            if (horizontalAxis == null)
                return PlatformerPro.ButtonState.Released;

            // A press this frame wins over holding, and any non-zero Value counts as held.
            if (horizontalAxis.Down)
                return PlatformerPro.ButtonState.Pressed;
            else if (horizontalAxis.Value != 0)
                return PlatformerPro.ButtonState.Held;
            else if (horizontalAxis.Up)
                return PlatformerPro.ButtonState.Up;

            return PlatformerPro.ButtonState.Released;
        }
    }

    #endregion

    #region Buttons

    public override PlatformerPro.ButtonState JumpButton
    {
        get { return GetState(jumpButton); }
    }

    /// <summary>
    /// The run button is driven by the actionButton field, while the ActionButton property below
    /// always reports Released.
    /// </summary>
    public override PlatformerPro.ButtonState RunButton
    {
        get { return GetState(actionButton); }
    }

    public override PlatformerPro.ButtonState PauseButton
    {
        get { return GetState(pauseButton); }
    }

    public override PlatformerPro.ButtonState ActionButton
    {
        get { return PlatformerPro.ButtonState.Released; }
    }

    public override bool AnyKey
    {
        // True while any of the three buttons is pressed or the axis has a direction. For example,
        // holding only left gives Value -1 and so true.
        get { return jumpButton.Pressed || actionButton.Pressed || pauseButton.Pressed || horizontalAxis.Value != 0; }
    }
    public override PlatformerPro.ButtonState GetActionButtonState(int buttonIndex)
    {
        return PlatformerPro.ButtonState.Released;
    }

    /// <summary>
    /// Shared by the jump, run and pause properties. A missing button reads as Released. Down this
    /// frame takes priority over Pressed, which maps to Held, and Up comes last.
    /// </summary>
    PlatformerPro.ButtonState GetState (UIInputButton button)
    {
        if (button == null)
            return PlatformerPro.ButtonState.Released;

        if (button.Down)
            return PlatformerPro.ButtonState.Pressed;
        else if (button.Pressed)
            return PlatformerPro.ButtonState.Held;
        else if (button.Up)
            return PlatformerPro.ButtonState.Up;

        return PlatformerPro.ButtonState.Released;
    }
    #endregion

    #region Force Button State

    /// <summary>
    /// Forcing a state is declined with a warning only, leaving every control unchanged.
    /// </summary>
    public override void ForceButtonState(int index, PlatformerPro.ButtonState state)
    {
        Debug.LogWarning("Touch input does not support force button state");
    }

    #endregion

    #region Vertical Axis (Not Supported)

    /// <summary>
    /// There is no vertical control, so these getters always read as neutral without logging.
    /// </summary>
    public override float VerticalAxis { get { return 0; } }

    public override int VerticalAxisDigital { get { return 0; } }

    public override PlatformerPro.ButtonState VerticalAxisState { get { return PlatformerPro.ButtonState.Released; } }

    #endregion

    #region Key and Axis Config (Not Supported)

    /// <summary>
    /// Each configuration and saving call logs an error and returns false, KeyCode.None or an empty
    /// string, so callers see that nothing was changed or found.
    /// </summary>
    public override bool SetKey(PlatformerPro.KeyType type, KeyCode keyCode)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return false;
    }

    public override bool SetKey(PlatformerPro.KeyType type, KeyCode keyCode, int keyNumber)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return false;
    }

    public override KeyCode GetKeyForType(PlatformerPro.KeyType type, int keyNumber)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return KeyCode.None;
    }

    public override string GetAxisForType(PlatformerPro.KeyType type)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return "";
    }

    public override bool SetAxis(PlatformerPro.KeyType type, string axis, bool reverseAxis)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return false;
    }

    #endregion

    #region Saving and Loading (Not Supported)

    public override bool SaveInputData()
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return false;
    }

    public override bool LoadInputData(string dataName)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
        return false;
    }

    public override void LoadInputData(PlatformerPro.StandardInputData data)
    {
        Debug.LogError("UITouchInput does not allow for in game control configuration.");
    }

    #endregion

    #region Alt Axes (Not Supported)

    /// <summary>
    /// Each alternate axis getter logs an error on every read and returns a neutral value, so
    /// polling these each frame repeats the error each time.
    /// </summary>
    public override float AltHorizontalAxis
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return 0;
        }
    }

    public override int AltHorizontalAxisDigital
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return 0;
        }
    }

    public override PlatformerPro.ButtonState AltHorizontalAxisState
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return PlatformerPro.ButtonState.Released;
        }
    }

    public override float AltVerticalAxis
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return 0;
        }
    }

    public override int AltVerticalAxisDigital
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return 0;
        }
    }

    public override PlatformerPro.ButtonState AltVerticalAxisState
    {
        get
        {
            Debug.LogError("UITouchInput does not support the alternate axis.");
            return PlatformerPro.ButtonState.Released;
        }
    }

    #endregion




}
