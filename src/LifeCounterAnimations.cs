/*
 * Mirrors the life service's current count on the LifeCount display and plays the life-loss
 * animation: decrement, sound, then an icon shake. Whether the object is active after Awake
 * follows whether lives are available.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(AudioSource))]
public class LifeCounterAnimations : MonoBehaviour
{
    public float shakeDuration = .5f;
    public float shakeStrength = 20f;
    public int shakeVibrato = 20;
    public Ease shakeEase = Ease.Linear;
    public LifeCount counter;

    [Header("Icon shake")]
    public Transform icon;

    private AudioSource audioSource;
    /// <summary>
    /// Looks the service up on every access instead of caching it.
    /// </summary>
    private ILifeService Life => Bridavia.Core.Get<ILifeService>();

    void Awake ()
    {
        gameObject.SetActive(Life.Available);

        audioSource = GetComponent<AudioSource>();

        // Unsubscribed in OnDestroy, so the service stops calling back into this component once it
        // is destroyed.
        Life.OnChanged += OnChanged;
    }

    private void OnDestroy()
    {
        Life.OnChanged -= OnChanged;
    }

    private void OnChanged(LifeData data)
    {
        counter.Life = data.current;
    }

    /// <summary>
    /// Lowers the displayed count directly rather than through the service. The shake is appended
    /// after the callback, so it starts as soon as the decrement runs, and a caller can append more
    /// to the returned sequence.
    /// </summary>
    public Tween DecreaseLife()
	{
        Sequence sequence = DOTween.Sequence();
        sequence.AppendCallback(() =>
            {
                counter.Life -= 1;
                // Playback restarts from the same offset on each call, so repeated losses replay
                // the clip identically.
                audioSource.time = 0.018f;
                audioSource.Play();
            })
            .Append(ShakeIcon());

        return sequence;
    }

	private Tween ShakeIcon()
	{
        // The arguments are randomness 90, no snapping, and fade-out on, so the shake dies down
        // toward the end.
        return icon.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, 90, false, true)
			.SetEase(shakeEase);
	}

	private void ResetMovement()
    {
        transform.DORewind();
    }
}
