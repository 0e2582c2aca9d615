using System.Collections.Generic;
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// The direct children, in sibling order.
    /// </summary>
    public static List<Transform> GetChildren(this Transform transform)
    {
        var children = new List<Transform>();
        foreach (Transform child in transform)
        {
            children.Add(child);
        }
        return children;
    }
}
