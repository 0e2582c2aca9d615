// The console host: it plays the Unity player's part and no more. It boots the game (every
// [RuntimeInitializeOnLoadMethod], which reaches the bootstrapper), loads the first scene of the
// scene model, runs the frame loop for the seconds given on the command line, and exits.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 5f;
        var model = JObject.Parse(File.ReadAllText(Path.Combine(Resources.Root, "DataModels", "SceneModel.json")));
        var firstScene = (string)model.Descendants().OfType<JProperty>().First(p => p.Name == "assetName").Value;

        Engine.Boot(firstScene);
        Engine.Run(seconds);
        Debug.Log($"Ran {Time.frameCount} frames ({Time.unscaledTime:F1} s) in scene {UnityEngine.SceneManagement.SceneManager.GetActiveScene().name}");
        return 0;
    }
}
