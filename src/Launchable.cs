using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// What a cannon can shoot. The cannon's sequence puts it in the barrel (hidden), then Launch flies
/// it and its trail along the path; at the end it shows again and the end callbacks run.
/// </summary>
public abstract class Launchable : MonoBehaviour
{
    [SerializeField] private float putInCannonTime = 0.25f;

    private Vector3 scale = Vector3.one;

    public bool Launched { get; private set; }
    public event Action onLaunchEnded;

    public abstract void OnCannonFail();
    protected abstract void HideReal();
    protected abstract void ShowReal();
    protected abstract void OnPathStart();
    protected abstract void OnPathEnded();

    public void PutInCannon(Sequence sequence, Transform cannon)
    {
        scale = transform.localScale;
        sequence.Append(transform.DOMove(cannon.position, putInCannonTime));
        sequence.Join(transform.DOScale(0, putInCannonTime));
        sequence.AppendCallback(HideReal);
    }

    public void ResetScale()
    {
        transform.localScale = scale;
    }

    /// <summary>
    /// Flies over the path's points in the given time, placed along it by the ease curve (linear
    /// without one).
    /// </summary>
    public void Launch(Sequence sequence, Vector3[] path, float duration, GameObject trail, AnimationCurve ease)
    {
        Launched = true;
        trail.SetActive(true);
        OnPathStart();
        DOTween.To(() => 0f, t =>
        {
            Vector3 point = PointOnPath(path, ease != null ? ease.Evaluate(t) : t);
            transform.position = point;
            trail.transform.position = point;
        }, 1f, duration).SetEase(Ease.Linear).OnComplete(() =>
        {
            Launched = false;
            trail.SetActive(false);
            ShowReal();
            OnPathEnded();
            onLaunchEnded?.Invoke();
        });
    }

    private static Vector3 PointOnPath(Vector3[] path, float t)
    {
        float length = 0;
        for (int i = 1; i < path.Length; i++)
            length += Vector3.Distance(path[i - 1], path[i]);
        float left = Mathf.Clamp01(t) * length;
        for (int i = 1; i < path.Length; i++)
        {
            float segment = Vector3.Distance(path[i - 1], path[i]);
            if (left <= segment && segment > 0)
                return Vector3.Lerp(path[i - 1], path[i], left / segment);
            left -= segment;
        }
        return path[path.Length - 1];
    }
}
