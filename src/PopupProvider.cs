using UnityEngine;

/// <summary>
/// Maps an error request to a popup event: Blocking and WithButton go to the plain popup,
/// WithTimeout goes to the retry countdown.
/// </summary>
public class PopupProvider : IPopupService
{
    /// <summary>
    /// The popups (their manager and the controllers that listen to the popup events) are placed on
    /// the global canvas above its other layers, so they are there from the start of the game.
    /// </summary>
    public PopupProvider()
    {
        Bridavia.Core.Get<IGlobalCanvasService>().Instantiate(Resources.Load<GameObject>("Architecture/Popups"), 3000);
    }

    public void Error(ErrorPopupData data)
    {
        switch (data.type)
        {
            case ErrorPopupType.Blocking:
            case ErrorPopupType.WithButton:
                TriggerError(data);
                break;
            case ErrorPopupType.WithTimeout:
                TriggerErrorRetry(data);
                break;
        }
    }

    static void TriggerErrorRetry(ErrorPopupData data)
    {
        Events.Trigger(new E_PopupErrorRetry
        {
            message = data.message,
            onTimeout = data.action,
            time = data.time,
        });
    }

    static void TriggerError(ErrorPopupData data)
    {
        Events.Trigger(new E_PopupError
        {
            message = data.message,
            onButtonPressed = data.action,
            displayButton = data.type == ErrorPopupType.WithButton,
        });
    }
}
