/*
 * Plays an end-of-game camera effect when E_DestroyGame is raised. Until then the component stays
 * disabled. On the event it records the start time, turns off ProCamera2D, zooms the game camera
 * in on the hero, holds, then zooms out while spinning it. From then on, each Update shakes the
 * parent pivot around its starting position.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class PermanentShake : MonoBehaviour {

    private float totalDuration = 2f;
    private float zoomIn = 2f;
    private float zoomOut = 20f;

    private Transform pivot;
    private Vector3 initialPosition;

    private float startTime;

    private float shakeRadius {
        get {
            // Grows with the square of the elapsed time and has no upper limit: 1 unit after one
            // second, 4 after two.
            return elapsedTime * elapsedTime;
        }
    }

    private float elapsedTime {
        get {
            return Time.time - startTime;
        }
    }

    private void Awake() {
        Events.Subscribe<E_DestroyGame>(gameObject, OnActivate);
    }

    private void Start() {
        pivot = transform.parent;
        initialPosition = pivot.transform.position;

        // Disabled here so Update does not move the pivot until OnActivate turns the component
        // back on.
        enabled = false;
    }

    private void Update() {
        pivot.position = initialPosition + (Vector3) Random.insideUnitCircle * shakeRadius;
    }

    private void OnActivate(E_DestroyGame e) {
        enabled = true;

        startTime = Time.time;

        ProCamera2D.Instance.enabled = false;
        ProCamera2D.Instance.enabled = false;

        Sequence sequence = DOTween.Sequence();

        // With totalDuration 2, the zoom in takes 0.5 s, the hold 0.5 s and the zoom out 1.5 s.
        float zoomInTime = totalDuration * 0.25f;
        sequence.Append(ProCamera2D.Instance.GameCamera.DOOrthoSize(zoomIn, zoomInTime).SetEase(Ease.OutExpo)); //Join with next
        sequence.Join(ProCamera2D.Instance.GameCamera.transform.DOMoveX(Hero.instance.transform.position.x, zoomInTime).SetEase(Ease.OutExpo));
        sequence.Join(ProCamera2D.Instance.GameCamera.transform.DOMoveY(Hero.instance.transform.position.y, zoomInTime).SetEase(Ease.OutExpo));

        float waitTime = totalDuration * 0.25f;
        sequence.AppendInterval(waitTime);

        float zoomOutTime = totalDuration * 0.75f;
        sequence.Append(ProCamera2D.Instance.GameCamera.DOOrthoSize(zoomOut, zoomOutTime).SetEase(Ease.OutExpo));
        sequence.Join(ProCamera2D.Instance.GameCamera.transform.DORotate(Vector3.forward * 360f, zoomOutTime).SetRelative());
    }
}
