// Stand-in for the Unity engine's Material: a data holder of the float properties a shader reads;
// nothing is rendered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Material source)
        {
            name = source.name;
            foreach (var pair in source.floats) floats[pair.Key] = pair.Value;
        }

        /// <summary>A blank material, as an art placeholder is made.</summary>
        Material() { }

        public float GetFloat(string property) => floats.TryGetValue(property, out var value) ? value : 0f;
        public void SetFloat(string property, float value) => floats[property] = value;
    }
}
