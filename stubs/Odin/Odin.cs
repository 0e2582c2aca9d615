// Stand-in for Odin Inspector and Odin Serializer (Sirenix): its attributes are no-ops and its
// serialized base classes are plain bases; [OdinSerialize] fields are read by the Unity stand-in's
// serializer like [SerializeField] ones.
using System;
using UnityEngine;

namespace Sirenix.OdinInspector
{
    public class SerializedMonoBehaviour : MonoBehaviour { }
    public class SerializedScriptableObject : ScriptableObject { }
}

namespace Sirenix.Serialization
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class OdinSerializeAttribute : Attribute { }
}

namespace Sirenix.Utilities
{
    /// <summary>Odin's utility namespace; the game imports it without calling into it yet.</summary>
    internal static class Namespace { }
}
