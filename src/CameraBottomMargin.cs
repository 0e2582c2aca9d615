/*
 * Shrinks the camera's viewport so the picture keeps the target aspect ratio while leaving a
 * fraction of the screen empty at the bottom. The rect is recomputed in Start, on every inspector
 * edit and whenever VerticalOffset is set. Init caches the Camera on first use, because OnValidate
 * can run before Start.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class CameraBottomMargin : MonoBehaviour
{
    public Vector2 targetAspect = new Vector3(16, 9);
    [SerializeField, Range(0, 1)] float verticalOffset;
    Camera camera;
    bool initialized;

    public float VerticalOffset
    {
        get
        {
            return verticalOffset;
        }
        set
        {
            verticalOffset = value;
            UpdateMargin();
        }
    }

    void Start()
    {
        UpdateMargin();
    }

    void OnValidate()
    {
        UpdateMargin();   
    }

    void UpdateMargin()
    {
        Init();

        float windowaspect = (float)Screen.width / (float)Screen.height;
        float targetAspect = this.targetAspect.x / this.targetAspect.y;

        // Example with a 16:9 window, a 16:9 target and an offset of 0.2: width is 0.8 and x is
        // 0.1, and since width < 1, y is 0.2 and height is 0.8. A narrower 4:3 window with an
        // offset of 0 clamps width to 1, then height is 0.75 and y is 0.125.
        float width = Mathf.Clamp01((1 - VerticalOffset) * targetAspect / windowaspect);
        float x = Mathf.Clamp01((1f - width) / 2f);

        float y = verticalOffset;
        float height;
        if (width < 1)
        {
            height = 1 - verticalOffset;
        }
        else
        {
            height = windowaspect / targetAspect;
            y = (1f - height + verticalOffset) / 2f;
        }

        camera.rect = new Rect(x, y, width, height);
    }

    void Init()
    {
        if (!initialized)
        {
            camera = GetComponent<Camera>();
            initialized = true;
        }
    }
}
