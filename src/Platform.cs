using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// A platform (a grate, a lift) that moves by moveOffset over moveTime when activated, once; its
/// move start and end are announced.
/// </summary>
public class Platform : MonoBehaviour
{
    public Vector3 moveOffset = Vector3.up * 2;
    public float moveTime = 1f;

    public event Action onMoveStart;
    public event Action onMoveEnd;

    private bool moved;

    public void Activate()
    {
        if (!moved)
        {
            moved = true;
            onMoveStart?.Invoke();
            transform.DOMove(transform.position + moveOffset, moveTime).OnComplete(() => onMoveEnd?.Invoke());
        }
    }
}
