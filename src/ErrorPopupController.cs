/*
 * Shows the plain error popup when an E_PopupError event arrives. The base class queues the popup;
 * once it is dispatched, this class sets the text and button visibility. Closing goes through
 * OnPopupTap, which the button and a background tap both reach. OnPopupTap calls the close action
 * stored by SubscribeOnCloseAction until UnsubscribeOnCloseAction clears it. On enable the popup
 * remembers the previously selected object and selects its own button one frame later.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ErrorPopupController : PopupController<E_PopupError>
{
    public Button button;
    public TextMeshProUGUI message;
    /// <summary>
    /// Close action for the popup on screen. It is null while none is shown, so a background tap
    /// then does nothing here.
    /// </summary>
    Action onClick;
    /// <summary>
    /// Captured before the button takes focus, so the Awake listener can hand focus back to it.
    /// </summary>
    GameObject previousSelected;

    protected override void Awake()
    {
        base.Awake();
        // Registered once in Awake; closing removes only the close listener, so focus comes back
        // after every close by the button.
        button.onClick.AddListener(() => EventSystem.current.SetSelectedGameObject(previousSelected));
        Events.Subscribe<E_PopupBackgroundTap>(gameObject, OnPopupTap);
    }

    void OnPopupTap()
    {
        // Every popup controller hears the background tap; only the one holding a close action
        // reacts.
        onClick?.Invoke();
    }
    private void OnEnable() { StartCoroutine(SelectButtonCoroutine()); }

    IEnumerator SelectButtonCoroutine() {
        previousSelected = EventSystem.current.currentSelectedGameObject;
        yield return null;
        EventSystem.current.SetSelectedGameObject(button.gameObject);
    }

    protected override void OnEventReceived(E_PopupError e)
    {
        message.text = e.message;
        // With the button hidden, the popup closes only by a background tap.
        button.gameObject.SetActive(e.displayButton);
    }

    protected override void SubscribeOnCloseAction(Action onClose)
    {
        this.onClick = onClose;
        // Added once per dispatch and removed in UnsubscribeOnCloseAction, so the close runs once
        // per click.
        button.onClick.AddListener(OnPopupTap);
    }

    protected override void UnsubscribeOnCloseAction(Action onClose)
    {
        this.onClick = null;
        button.onClick.RemoveListener(OnPopupTap);
    }
}
