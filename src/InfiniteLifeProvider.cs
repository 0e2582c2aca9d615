/*
 * Life service with no limit: the current and spoofed counts read int.MaxValue, Has is always
 * true, and every request succeeds at once by invoking its success callback. OnChanged
 * subscriptions are discarded, so listeners never fire.
 */
using System;

public class InfiniteLifeProvider : ILifeService
{
    public event Action<LifeData> OnChanged
    {
        add { }
        remove { }
    }

    public int SpoofedLife
    {
        get => int.MaxValue;
        set { }
    }

    public bool Available
    {
        get { return false; }
    }

    public int Current
    {
        get { return int.MaxValue; }
    }

    public bool Has
    {
        get { return true; }
    }

    /// <summary>
    /// A countdown that nothing here starts.
    /// </summary>
    public Countdown Next { get; private set; } = new UnscaledTimeCountdown();

    public LifeMetadata Metadata { get => new LifeMetadata(); }

    public void MatchSpoofWithReal()
    {

    }

    public void Synchronize(Action OnSuccess = null, Action<Exception> OnFail = null)
    {
        OnSuccess?.Invoke();
    }

    public void Decrease(Action OnConfirmed = null, Action<Exception> OnFail = null)
    {
        OnConfirmed?.Invoke();
    }

    public void ClaimExtraLife(Action OnConfirmed = null)
    {
        OnConfirmed?.Invoke();
    }
}
