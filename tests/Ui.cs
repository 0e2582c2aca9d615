using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drives UI as the player's input module would: selecting a control, clicking it, and stepping an
/// option with its arrows (shown while the option is selected).
/// </summary>
static class Ui
{
    public static void AddEventSystem() => new GameObject("EventSystem").AddComponent<EventSystem>();

    public static void Select(Component control) => EventSystem.current.SetSelectedGameObject(control.gameObject);

    public static void Click(Component control)
    {
        var pointer = new PointerEventData(EventSystem.current) { pointerCurrentRaycast = new RaycastResult { gameObject = control.gameObject } };
        ExecuteEvents.Execute(control.gameObject, pointer, ExecuteEvents.pointerDownHandler);
        ExecuteEvents.Execute(control.gameObject, pointer, ExecuteEvents.pointerUpHandler);
        ExecuteEvents.Execute(control.gameObject, pointer, ExecuteEvents.pointerClickHandler);
    }

    public static void Step(OptionSelectable option, int steps)
    {
        Select(option);
        for (int i = 0; i < System.Math.Abs(steps); i++)
        {
            Click(option.transform.Find(steps > 0 ? "Right" : "Left"));
            Engine.Run(0.05f);
        }
    }

    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
            .SetValue(target, value);
}
