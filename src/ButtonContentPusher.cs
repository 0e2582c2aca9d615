/*
 * A UI button that moves its first child down by pushAmount while pressed, and plays optional
 * clips for press, release, selection and completed clicks. Start caches the child's resting
 * anchoredPosition. DrawDown offsets from that point and DrawUp restores it, so repeated pushes
 * never add up. Leaving the button always restores the rest position. Coming back while still in
 * the Pressed state pushes the child again, so dragging off and on shows the right look.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonContentPusher : Button
{
    public float pushAmount = 5;

    public AudioClip downSound;
    public AudioClip upSound;
    public AudioClip highlightSound;
    public AudioClip selectSound;

    /// <summary>
    /// One AudioSource plays every clip. Each Play swaps the clip and restarts the source, so a new
    /// sound cuts off the one still playing.
    /// </summary>
    AudioSource audioSource;
    Button button;
    RectTransform content;
    Vector2 initialAnchorPosition;

    protected override void Start() {

        base.Start();
        button = GetComponent<Button>();
        audioSource = GetComponent<AudioSource>();
        // The first child is taken as the moving content, so the button needs at least one child.
        content = (RectTransform)transform.GetChild(0);
        initialAnchorPosition = content.anchoredPosition;

        // The select clip is hooked to onClick, so it plays only when a click completes, not on
        // every press.
        button.onClick.AddListener(PlaySelectionSound);


    }

    void PlaySelectionSound()
    {
        if (selectSound != null)
        {
            audioSource.clip = selectSound;
            audioSource.Play();
        }
    }

    void DrawDown()
    {
        content.anchoredPosition = initialAnchorPosition+Vector2.down*pushAmount;
    }

    void DrawUp()
    {
        content.anchoredPosition = initialAnchorPosition;
    }

    public override void OnSelect(UnityEngine.EventSystems.BaseEventData eventData)
    {
        base.OnSelect(eventData);
        if (highlightSound != null)
        {
            audioSource.clip = highlightSound;
            audioSource.Play();
        }
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // A non-interactable button neither moves nor makes a sound on press or release.
        if (button.interactable)
        {
            DrawDown();
            if (downSound != null)
            {
                audioSource.clip = downSound;
                audioSource.Play();
            }
        }
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (button.interactable)
        {
            DrawUp();
            if (upSound != null)
            {
                audioSource.clip = upSound;
                audioSource.Play();
            }
        }
    }

    public override void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerEnter(eventData);
        // The content is pushed on re-entry only if the press began on this button and is still
        // held.
        if (currentSelectionState == SelectionState.Pressed)
        {
            DrawDown();
        }
    }

    public override void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerExit(eventData);
        DrawUp();
    }

}
