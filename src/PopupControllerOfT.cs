/*
 * Base class for popups driven by an event type T. Awake hides the object and subscribes to T.
 * Each event builds a close action and queues a show request with the popup manager. When the
 * request is dispatched, the close action goes to the subclass, the object is activated and the
 * event content is applied. Closing unsubscribes, runs the event's OnClose and then asks the
 * manager to hide.
 */
using System;
using UnityEngine;

public abstract class PopupController<T> : MonoBehaviour where T : IPopupEvent, new()
{
    protected abstract void UnsubscribeOnCloseAction(Action onClose);
    protected abstract void SubscribeOnCloseAction(Action onClose);

    protected virtual void Awake()
    {
        gameObject.SetActive(false);
        Events.Subscribe<T>(gameObject, OnPopupEventReceived);
    }
    protected abstract void OnEventReceived(T e);

    void OnPopupEventReceived(T e)
    {
        // Declared before it is assigned so the lambda can pass itself to
        // UnsubscribeOnCloseAction.
        Action onClose = null;
        onClose = () =>
        {
            // Unsubscribing first stops a second trigger, such as a tap during the hide, from
            // running OnClose again.
            UnsubscribeOnCloseAction(onClose);
            e.OnClose?.Invoke();
            Hide();
        };
        RequestShow(() => {
            SubscribeOnCloseAction(onClose);
            // Activation comes before OnEventReceived, so OnEnable runs before the content is set.
            gameObject.SetActive(true);
            OnEventReceived(e);
        });
    }

    void RequestShow(Action onCommandFinish)
    {
        Events.Trigger(new E_PopupManagerShowRequest
        {
            onDispached = onCommandFinish
        });
    }
    void Hide()
    {
        Events.Trigger(new E_PopupManagerHide
        {
            onHidden = () => gameObject.SetActive(false)
        });
    }
}
