/*
 * Shows a Countdown's remaining time in a TextMeshPro label and refreshes it every frame once a
 * Countdown is assigned. The setter can run before Awake, so Init runs on demand from either path
 * but only once. Subclasses can hook OnInit and override WriteText to change the format.
 */
using UnityEngine;
using TMPro;
[RequireComponent(typeof(TextMeshProUGUI))]
public class CountdownUI : MonoBehaviour
{
    private TextMeshProUGUI text;
    private Countdown countdown;

    private int hours;
    private int minutes;
    private int seconds;
    private int secondsRemaining;

    private bool initialized;

    public Countdown Countdown
    {
        set
        {
            countdown = value;
            Init();
            SetText();
        }
    }

    private void Awake()
    {
        Init();
    }
    private void Init()
    {
        if (!initialized)
        {
            text = GetComponent<TextMeshProUGUI>();
            OnInit();
            initialized = true;
        }
    }
    protected virtual void OnInit() { }
    private void Update()
    {
        if(countdown != null)
        {
            SetText();
        }
    }
    private void SetText()
    {
        // The cast truncates fractions toward zero. For example, 3725.9 seconds becomes 3725,
        // which splits into 1 hour, 2 minutes and 5 seconds, and WriteText renders that as
        // "1:02:05".
        secondsRemaining = (int)countdown.SecondsRemaining;
        seconds = secondsRemaining % 60;
        minutes = secondsRemaining / 60;
        hours = minutes / 60;
        minutes = minutes % 60;

        text.text = WriteText(hours, minutes, seconds);
    }
    protected virtual string WriteText(int hours, int minutes, int seconds)
    {
        if (hours > 0)
        {
            return $"{hours}:{minutes:D2}:{seconds:D2}";
        }
        else if (minutes > 0)
        {
            return $"{minutes}:{seconds:D2}";
        }
        else
        {
            return $"{seconds}";
        }
    }
}
