/*
 * Letterboxes or pillarboxes the camera viewport to a fixed aspect ratio, centred, in Start and on
 * each UpdateCrop call. UpdateCrop relies on the camera cached in Start.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class CameraCrop : MonoBehaviour
{
    [SerializeField] Vector2 targetAspect = new Vector2(16, 9);

    Camera camera;

    void Start()
    {
        camera = GetComponent<Camera>();
        UpdateCrop();
    }

    public void UpdateCrop()
    {
        float windowaspect = (float)Screen.width / (float)Screen.height;
        float targetAspect = this.targetAspect.x / this.targetAspect.y;

        if (Mathf.Approximately(windowaspect, targetAspect))
        {
            camera.rect = new Rect(0, 0, 1, 1);
        }
        else if (windowaspect > targetAspect)
        {
            // Example: a 21:9 window (2.333) with a 16:9 target (1.778) gives scaleWidth 0.762 and
            // x 0.119, so bars appear on both sides.
            float scaleWidth = targetAspect / windowaspect;
            float x = (1 - scaleWidth) / 2;
            camera.rect = new Rect(x, 0, scaleWidth, 1);
        }
        else
        {
            float scaleHeight = windowaspect / targetAspect;
            float Y = (1 - scaleHeight) / 2;
            camera.rect = new Rect(0, Y, 1, scaleHeight);
        }
    }
}
