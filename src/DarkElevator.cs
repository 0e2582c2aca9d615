/*
 * Drives an UpAndDownPlatform on the same object. ActivateElevator_ starts the platform after
 * delay. Activate_ flips a positive speed to negative and raises the object by topOffset, and
 * SetElevatorDown reverses exactly that. The sign checks keep each call from applying twice.
 */
using DG.Tweening;
using PlatformerPro;
using UnityEngine;

public class DarkElevator : MonoBehaviour
{

    [SerializeField]
    private float delay = 0.5f;

    UpAndDownPlatform platform;

    void Awake()
    {
        platform = GetComponent<UpAndDownPlatform>();
    }

    void ActivateElevator_()
    {
        DOTween.Sequence().InsertCallback(delay, () => platform.Activate(null));
    }

    void Activate_()
    {
        if (platform.speed > 0)
        {
            platform.speed = -platform.speed;
            transform.position += Vector3.up * platform.topOffset;
        }
    }

    public void SetElevatorDown()
    {
        if (platform.speed < 0)
        {
            platform.speed = -platform.speed;
            transform.position -= Vector3.up * platform.topOffset;
        }
    }
}
