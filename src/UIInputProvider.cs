using System;
using Bridavia;
using UnityEngine;

/// <summary>
/// The on-screen input overlay service. Its data starts from the UIInputData asset and the player's
/// changes are kept in the options database; adjustment mode, animations and functionality changes
/// go to the overlay as events.
/// </summary>
public class UIInputProvider : IUIInputService
{
    private const string DataKey = "uiInputData";

    private readonly UIInputData defaultData;
    private UIInputData data;
    private UIInput input;
    private bool adjustmentMode;

    public event Action<UIInputDataChangeEvent> OnDataChanged;

    public UIInputProvider()
    {
        defaultData = Resources.Load<UIInputDataScriptableObject>(ServiceResources.UI_INPUT_DEFAULT_SETTINGS)?.data;
        if (Available)
            Core.Get<IOptionsDatabase>().Load(DataKey, Copy(defaultData)).Done(loaded => data = loaded);
    }

    /// <summary>
    /// Whether the game has an overlay, that is, default data for it.
    /// </summary>
    public bool Available => defaultData != null;

    public UIInput Input { set => input = value; }

    public UIInputMode Mode
    {
        get => data.mode;
        set
        {
            var changed = Copy(data);
            changed.mode = value;
            Data = changed;
        }
    }

    public UIInputData Data
    {
        get => data;
        set
        {
            data = value;
            Core.Get<IOptionsDatabase>().Set(DataKey, data);
            OnDataChanged?.Invoke(new UIInputDataChangeEvent
            {
                isDefaultData = JsonUtility.ToJson(data) == JsonUtility.ToJson(defaultData),
                data = data
            });
        }
    }

    public bool AdjustmentMode
    {
        get => adjustmentMode;
        set
        {
            adjustmentMode = value;
            Events.Trigger(new E_UIInputAdjustmentModeChanged { active = value });
        }
    }

    public void NextMode() => Mode = (UIInputMode)(((int)Mode + 1) % Enum.GetValues(typeof(UIInputMode)).Length);

    public void Animate(UIInputType type, UIInputAnimation animation) =>
        Events.Trigger(new E_UIInputActivateAnimation { animation = animation, inputType = type });

    public void SetFunctionality(UIInputType inputType, UIInputFunctionality functionality) =>
        Events.Trigger(new E_UIInputFunctionality { functionality = functionality, inputType = inputType });

    public void ResetToDefault() => Data = Copy(defaultData);

    public bool TryGetInput(out UIInput input)
    {
        input = this.input;
        return input != null;
    }

    private static UIInputData Copy(UIInputData source) => JsonUtility.FromJson<UIInputData>(JsonUtility.ToJson(source));
}
