/*
 * Reports this object's sibling index to subscribers each time it is enabled or disabled.
 */
using System;
using UnityEngine;

public class OptionActiveWatcher: MonoBehaviour
{
    public event Action<int> onEnable;
    public event Action<int> onDisable;

    void OnEnable()
    {
        onEnable?.Invoke(transform.GetSiblingIndex());
    }

    void OnDisable()
    {
        onDisable?.Invoke(transform.GetSiblingIndex());
    }
}
