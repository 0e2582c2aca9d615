/*
 * Pins a particle system itself to the game camera at a viewport proportion while something is
 * inside the trigger, so it follows the view. On exit, it is unparented in place and stopped after
 * a delay.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class LavaRunningEffect : TriggerArea
{
    [SerializeField]
    private ParticleSystem particles = null;
    [SerializeField, Range(0,1)]
    private float onCameraProportionPositionX = 0;
    [SerializeField, Range(0, 1)]
    private float onCameraProportionPositionY = 0;
    [SerializeField]
    private float timeAfterExitDeactivation = 0;

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        Camera camera = ProCamera2D.Instance.GameCamera;
        // Proportions are limited to 0–1 here, so the effect stays within the camera's pixel rect.
        // For example, 0.5 and 0.5 gives the centre.
        Vector2 position = camera.ScreenToWorldPoint(new Vector2(camera.pixelWidth * onCameraProportionPositionX + camera.pixelRect.xMin, 
                                    camera.pixelHeight * onCameraProportionPositionY + camera.pixelRect.yMin));
        particles.transform.SetParent(camera.transform);
        particles.Play();
        particles.transform.position = position;
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        particles.transform.SetParent(null);
        // The stop is scheduled through DOTween; the particles keep emitting until the delay
        // passes.
        DOTween.Sequence().InsertCallback(timeAfterExitDeactivation, particles.Stop);
    }
}
