/*
 * Shows the retry popup for E_PopupErrorRetry. The event sets the message and the countdown
 * target. The countdown starts on enable, countdownUI draws it, and it closes the popup at
 * timeout. The same close action can also be reached through the button and a background tap.
 * UnsubscribeOnCloseAction detaches the timeout, drops every button listener, stops the countdown
 * and clears the action, so the closed popup can't fire again.
 */
using System;
using System.Collections;
using Bridavia;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ErrorRetryPoppupController : PopupController<E_PopupErrorRetry>
{
    public Button button;
    public TextMeshProUGUI message;
    public CountdownUI countdownUI;
    UnscaledTimeCountdown countdown;
    /// <summary>
    /// Close action set while the popup is shown; null otherwise, which makes a background tap a
    /// no-op.
    /// </summary>
    Action onClose;

    protected override void Awake()
    {
        base.Awake();
        countdown = new UnscaledTimeCountdown();
        countdownUI.Countdown = countdown;
        Events.Subscribe<E_PopupBackgroundTap>(gameObject, OnPopupTap);
        
    }

    void OnPopupTap()
    {
        onClose?.Invoke();
    }
    private void OnEnable()
    {
        // Runs before OnEventReceived sets Target, because the base class activates the object
        // before it applies the event.
        countdown.Start();
        countdownUI.enabled = true;
        StartCoroutine(SelectButtonCoroutine());
    }

    IEnumerator SelectButtonCoroutine()
    {
        yield return null;
        EventSystem.current.SetSelectedGameObject(button.gameObject);
    }

    protected override void OnEventReceived(E_PopupErrorRetry e)
    {
        countdown.Target = e.time;
        message.text = e.message;
    }

    protected override void SubscribeOnCloseAction(Action onClose)
    {
        this.onClose = onClose;
        countdown.OnTimeout += onClose;
        // Reads the field at click time, so a click after the action was cleared does nothing.
        button.onClick.AddListener(() => {
            this.onClose?.Invoke();
        });
    }

    protected override void UnsubscribeOnCloseAction(Action onClose)
    {
        // Removes the same delegate that SubscribeOnCloseAction added to OnTimeout.
        this.countdown.OnTimeout -= this.onClose;
        this.countdownUI.enabled = false;
        // Clears the lambda added on subscribe, so listeners don't pile up across popups.
        button.onClick.RemoveAllListeners();
        this.countdown.Stop();
        this.onClose = null;
    }
}
