/*
 * When something enters the trigger area, this parents a lava transform to the game camera at a
 * chosen point of the view and starts its particles. While it is parented, the lava follows the
 * camera. On exit, the lava is unparented and stays at its current world position, and its
 * particles stop after timeAfterExitDeactivation seconds.
 */
using Com.LuisPedroFonseca.ProCamera2D;
using DG.Tweening;
using UnityEngine;

public class LavaRisingEffect : TriggerArea
{
    [SerializeField]
    private Transform lava = null;
    [SerializeField]
    private ParticleSystem particles = null;
    [SerializeField, Range(0, 1.5f)]
    private float onCameraProportionPositionX = 0;
    [SerializeField, Range(0, 1.5f)]
    private float onCameraProportionPositionY = 0;
    [SerializeField]
    private float timeAfterExitDeactivation = 0;

    protected override void OnTriggerEnterAction(Collider2D collider)
    {
        Camera camera = ProCamera2D.Instance.GameCamera;
        // Each proportion is a fraction of the camera's pixel rect, offset by the rect's origin.
        // For example, X 0.5 on a 1920-wide rect at xMin 0 gives pixel 960. Values above 1,
        // allowed up to 1.5, place the lava past the visible edge.
        Vector2 position = camera.ScreenToWorldPoint(new Vector2(camera.pixelWidth * onCameraProportionPositionX + camera.pixelRect.xMin,
                                    camera.pixelHeight * onCameraProportionPositionY + camera.pixelRect.yMin));
        lava.SetParent(camera.transform);
        particles.Play();
        lava.position = position;
    }

    protected override void OnTriggerExitAction(Collider2D collider)
    {
        lava.SetParent(null);
        // The delayed Stop runs from a DOTween sequence callback, so this method returns at once.
        DOTween.Sequence().InsertCallback(timeAfterExitDeactivation, particles.Stop);
    }
}
