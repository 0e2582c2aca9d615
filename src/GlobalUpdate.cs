using System;
using UnityEngine;

/// <summary>
/// One object kept across scenes that runs the added actions every frame, for code that is not a
/// MonoBehaviour; its GameObject also serves as a subscriber that is never destroyed.
/// </summary>
public class GlobalUpdate : MonoBehaviour
{
    private static GlobalUpdate _instance;
    private event Action actions;

    public static GlobalUpdate instance
    {
        get
        {
            if (_instance == null)
            {
                var handler = new GameObject("GlobalUpdate");
                DontDestroyOnLoad(handler);
                _instance = handler.AddComponent<GlobalUpdate>();
            }
            return _instance;
        }
    }

    public static void Add(Action action) => instance.actions += action;

    private void Update()
    {
        actions?.Invoke();
    }
}
