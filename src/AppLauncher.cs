using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts an external application (the hero tool, from its button) found under the streaming assets,
/// and raises onAppClosed once it has exited.
/// </summary>
public class AppLauncher : MonoBehaviour, IAppLauncher
{
    [SerializeField] private string appPath;

    public event Action onAppClosed;

    private Process process;

    public void Run()
    {
        if (process == null)
            process = Process.Start(Path.Combine(Application.streamingAssetsPath, appPath));
    }

    public void Update()
    {
        if (process != null && process.HasExited)
        {
            process = null;
            onAppClosed?.Invoke();
        }
    }
}
