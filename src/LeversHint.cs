/*
 * Makes this object's children blink when activated. They are shown three times and hidden three
 * times in steps of one third of a second, ending hidden at about 1.67 seconds. Another blink can
 * start only after that.
 */
using DG.Tweening;
using UnityEngine;

public class LeversHint : MonoBehaviour
{
    /// <summary>
    /// True while a blink sequence runs, so repeated activations during it are ignored.
    /// </summary>
    bool showing = false;

    void Start()
    {
        // The dots start hidden until a hint plays.
        HideDots();
    }

    public void Activate_()
    {
        ShowHint();
    }

    public void ShowHint()
    {
        if(!showing)
        {
            Debug.Log("Show hint");
            showing = true;
            Sequence sequence = DOTween.Sequence();
            sequence.InsertCallback(0, DisplayDots);
            sequence.InsertCallback(0.333f, HideDots);
            sequence.InsertCallback(0.666f, DisplayDots);
            sequence.InsertCallback(1, HideDots);
            sequence.InsertCallback(1.333f, DisplayDots);
            sequence.InsertCallback(1.666f, HideDots);
            // Appended after the last inserted callback, so the reset happens at about 1.67
            // seconds.
            sequence.AppendCallback(() => showing = false);
        }
    }

    void DisplayDots()
    {
        // Toggles every direct child, so all dots blink together.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }
    }

    void HideDots()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
