/*
 * Asset listing Resources paths for sprite mods, keyed by each path's last segment.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpriteSkinServiceResources", menuName = "Reventure/SpriteSkinServiceResources", order = 0)]
public class SpriteSkinServiceResources : ScriptableObject
{
    public List<string> resourcePaths = new List<string>();

    public Dictionary<string, string> GetResourcePathsDictionary()
    {
        var dictionary = new Dictionary<string, string>();
        for (int i = 0; i < resourcePaths.Count; i++)
        {
            string path = resourcePaths[i];
            // A path with no '/' keys by itself, since LastIndexOf gives -1; a repeated last
            // segment makes Add throw.
            string name = path.Substring(path.LastIndexOf('/') + 1);
            dictionary.Add(name, path);
        }
        return dictionary;
    }
}
