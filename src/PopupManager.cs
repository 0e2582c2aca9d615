/*
 * Lets only one popup show at a time. Show requests queue their dispatch callbacks, and a request
 * is shown only when it reaches the head of the queue. Hide animates out, deactivates the panel,
 * runs the hidden callback, dequeues the finished request and shows the next one if there is one.
 * The background blocks raycasts only while a popup is up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(PopupAnimations))]
public class PopupManager : MonoBehaviour
{
    readonly Queue<Action> requests = new Queue<Action>();
    public Image background;
    public GameObject panel;
    PopupAnimations animations;

    void Awake()
    {
        // Taps pass through the background until a popup is shown.
        background.raycastTarget = false;
        Events.Subscribe<E_PopupManagerShowRequest>(gameObject, ShowRequest);
        Events.Subscribe<E_PopupManagerHide>(gameObject, OnHide);
    }
    private void Start()
    {
        panel.SetActive(false);
        animations = GetComponent<PopupAnimations>();
        // Finishes the hide sequence at once, so the panel starts out of view.
        animations.HideInmediate();
    }

    void OnHide(E_PopupManagerHide e)
    {
        Hide(e.onHidden);
    }

    void ShowRequest(E_PopupManagerShowRequest e)
    {
        requests.Enqueue(e.onDispached);
        // A count of 1 means nothing else is showing. Otherwise the callback waits: with two
        // requests, the second shows when the first finishes hiding.
        if(requests.Count == 1)
            Show(e.onDispached);
    }

    private void Hide(Action onHidden)
    {
        background.raycastTarget = false;
        
        animations.Hide(() =>
        {
            panel.SetActive(false);
            // A failing callback is logged rather than thrown, so the queue still advances.
            try
            {
                onHidden?.Invoke();
            }
            catch(Exception e)
            {
                Bridavia.Core.Log.Error(e.ToString());
            }
                
            if (requests.Count > 0)
            {
                // The shown request stays at the head until now, which the count check in
                // ShowRequest relies on.
                requests.Dequeue();
                if (requests.Count > 0)
                {
                    Show(requests.Peek());
                }
            }
        });
    }
    private void Show(Action onDispached)
    {
        // The dispatch callback activates the popup and fills it before the show animation starts.
        onDispached?.Invoke();
        background.raycastTarget = true;
        panel.SetActive(true);

        animations.Show();
    }
}
