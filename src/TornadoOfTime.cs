/*
 * Sweeps a tornado sprite across the camera view when an E_ActivateTornado event arrives. The
 * sprite enters just past the left edge at the event point's height and moves to the point, where
 * the midpoint callback runs. It then continues past the right edge, hides and runs the end
 * callback. The whole crossing takes time seconds and fades out over its last fadeTime seconds.
 */
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class TornadoOfTime : MonoBehaviour
{
    [SerializeField] private float offset = 0.5f;
    [SerializeField] private float fadeTime = 0.5f;
    [SerializeField] private float time = 5f;

    private Camera camera;
    private SpriteRenderer spriteRenderer;
    private Color color;

    private void Awake()
    {
        camera = ProCamera2D.Instance.GameCamera;
        spriteRenderer = GetComponent<SpriteRenderer>();
        color = spriteRenderer.color;

        Bridavia.Core.Get<IEventService>().Subscribe<E_ActivateTornado>(gameObject, OnActivateTornado);
    }

    private void Start()
    {
        // Hidden until the first sweep.
        spriteRenderer.enabled = false;
    }

    private void OnActivateTornado(E_ActivateTornado e)
    {
        var sequence = DOTween.Sequence();

        var camWidth = camera.pixelWidth;
        // The screen's left and right edges are mapped to world x and pushed out by offset, so the
        // sprite starts and ends off screen.
        var initialPosition = camera.ScreenToWorldPoint(new(0f, 0f)).x - offset;
        var endPosition = camera.ScreenToWorldPoint(new(camWidth, 0f)).x + offset;

        // The fraction of the path up to the point splits the duration. With edges at -10 and 10
        // and the point at 5, t is 0.75, so 3.75 of 5 seconds go to reaching the point and 1.25 to
        // leaving. InverseLerp clamps points outside the view to 0 or 1.
        var t = Mathf.InverseLerp(initialPosition, endPosition, e.point.x);
        sequence.AppendCallback(() =>
        {
            spriteRenderer.enabled = true;
            // The last sweep's fade left it transparent.
            spriteRenderer.color = color;
            transform.position = new Vector2(initialPosition, e.point.y);
        });
        sequence.Append(transform.DOMoveX(e.point.x, time * t).SetEase(Ease.Linear));
        sequence.AppendCallback(() => e.tornadoOnPointAction?.Invoke());
        sequence.Append(transform.DOMoveX(endPosition, time * (1f - t)).SetEase(Ease.Linear));
        sequence.AppendCallback(() => 
        {
            spriteRenderer.enabled = false;
            e.tornadoEndedAction?.Invoke();
        });
        // Inserted at absolute time time minus fadeTime, the fade overlaps the moves; with the
        // defaults it runs from 4.5 to 5 seconds.
        sequence.Insert(time - fadeTime,spriteRenderer.DOFade(0, fadeTime));
    }

    private void ActivateTornado()
    {
        Bridavia.Core.Get<IEventService>().Trigger(new E_ActivateTornado
        {
            point = camera.transform.position,
            tornadoOnPointAction = () => Debug.Log("Middle point"),
            tornadoEndedAction = () => Debug.Log("End point")
        }); 
    }
}
