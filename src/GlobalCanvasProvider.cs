/*
 * Parents objects under one shared canvas and orders them by priority among the canvas's children.
 * The canvas is created from a resource on first use and kept across scene loads.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class GlobalCanvasProvider : IGlobalCanvasService
{
    private struct GlobalCanvasData
    {
        public int priority;
        public GameObject gameObject;
    }

    private readonly List<GlobalCanvasData> items = new List<GlobalCanvasData>();
    /// <summary>
    /// The canvas is created only on the first AddInstance or Instantiate call.
    /// </summary>
    private Lazy<Transform> globalCanvas = new Lazy<Transform>(InstantiateCanvas);
    private Transform GlobalCanvas => globalCanvas.Value;

    public void AddInstance(GameObject instance, int priority, string name = null)
    {
        instance.transform.SetParent(GlobalCanvas);
        Synchronize(instance, priority);
    }

    public GameObject Instantiate(GameObject prefab, int priority, string name = null)
    {
        var instance = Object.Instantiate(prefab, GlobalCanvas);
        instance.name = name == null ? prefab.name : name;
        Synchronize(instance, priority);
        return instance;
    }

    private static Transform InstantiateCanvas()
    {
        var instance = Object.Instantiate(Resources.Load<Transform>(ServiceResources.GLOBAL_CANVAS));
        Object.DontDestroyOnLoad(instance.gameObject);
        return instance;
    }

    /// <summary>
    /// Inserts before the first item with a higher priority, so equal priorities keep arrival order
    /// and higher ones sit later, drawn on top. Example: with priorities [1, 5], adding 3 goes to
    /// index 1.
    /// </summary>
    private void Synchronize(GameObject instance, int priority)
    {
        var data = new GlobalCanvasData
        {
            priority = priority,
            gameObject = instance
        };

        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].priority > priority)
            {
                instance.transform.SetSiblingIndex(i);
                items.Insert(i, data);
                return;
            }
        }

        // Nothing ranks higher, so the item is appended; SetParent or Instantiate already made it
        // the last child.
        items.Add(data);
    }
}
