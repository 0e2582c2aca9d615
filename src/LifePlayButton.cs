/*
 * Play button on the life scene, interactable only while the life service reports a life
 * available. When no life is available it swaps the Enabled and Disabled objects and shows a
 * countdown to the next life. Becoming interactable also selects the button for navigation, and a
 * click goes to gameplay with decreaseCounter set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public class LifePlayButton : LifeSceneButton
{
    public CountdownUI countdown;

    public GameObject Enabled;
    public GameObject Disabled;
    private void Start()
    {
        RefreshInteractability();
        Life.OnChanged += OnChanged;
        countdown.Countdown = Life.Next;
    }

    private void OnChanged(LifeData data)
    {
        RefreshInteractability();
    }

    void RefreshInteractability()
    {
        SetInteractable(Life.Has);
    }

    private void SetInteractable(bool interactable)
    {
        button.interactable = interactable;


        Enabled.SetActive(interactable);
        Disabled.SetActive(!interactable);

        countdown.gameObject.SetActive(!interactable);

        if (interactable)
        {
            StartCoroutine(SelectButtonCoroutine());
        }
    }

    private System.Collections.IEnumerator SelectButtonCoroutine()
    {
        EventSystem.current.SetSelectedGameObject(null);

        // The selection is cleared first because the EventSystem ignores selecting the already
        // selected object. The button is then selected again one frame later.
        yield return null;

        EventSystem.current.SetSelectedGameObject(button.gameObject);
    }

    private void OnDestroy()
    {
        UnsubscribeTimer();
    }
    private void UnsubscribeTimer()
    {
        Life.OnChanged -= OnChanged;
    }
    void OnTimeout()
    {
        RefreshInteractability();
        UnsubscribeTimer();
    }

    protected override void OnClick()
    {
        Events.Trigger(new E_GoToGameplayFromLifeScene { decreaseCounter = true});
    }
}
