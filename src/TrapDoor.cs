using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A door or bridge that hangs folded from its parent joint until deployed: it then swings down to
/// zero rotation over fallTime with a bounce. Restore folds it back at once.
/// </summary>
public class TrapDoor : MonoBehaviour
{
    public float fallTime = 1.5f;
    public Action OnBeforeDeploy;
    public Action OnAfterDeploy;

    private bool folded = true;
    private Transform jointTransform;
    private Vector3 foldedRotation;

    void Awake()
    {
        // The door swings on its parent, so it needs one.
        jointTransform = transform.parent;
        foldedRotation = jointTransform.eulerAngles;
    }

    public void Deploy()
    {
        if (folded)
        {
            folded = false;
            OnBeforeDeploy?.Invoke();
            jointTransform.DORotate(Vector3.zero, fallTime, RotateMode.Fast).SetEase(Ease.OutBounce)
                .OnComplete(() => OnAfterDeploy?.Invoke());
        }
    }

    public void Restore()
    {
        jointTransform.DOKill();
        jointTransform.eulerAngles = foldedRotation;
        folded = true;
    }
}
