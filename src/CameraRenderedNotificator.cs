using System;
using UnityEngine;

/// <summary>
/// Tells its listeners when its renderer comes into and goes out of the camera's view.
/// </summary>
public class CameraRenderedNotificator : MonoBehaviour
{
    public event Action<GameObject> onBecameVisible;
    public event Action<GameObject> onBecameInvisible;

    private void OnBecameVisible()
    {
        onBecameVisible?.Invoke(gameObject);
    }

    private void OnBecameInvisible()
    {
        onBecameInvisible?.Invoke(gameObject);
    }
}
