// Stand-in for the Unity engine's serializer: Unity's field rules (public or [SerializeField]
// fields, plus Odin's [OdinSerialize]; no properties, statics, readonly fields or delegates) over
// Newtonsoft.Json, for JsonUtility, Resources assets and Instantiate's copy of serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    internal static class FieldSerializer
    {
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                fields.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(IsSerialized));
            return fields;
        }

        static bool IsSerialized(FieldInfo f) =>
            !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.IsPublic || f.IsDefined(typeof(SerializeField), true) || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute"));

        /// <summary>Settings that read and write objects by Unity's field rules.</summary>
        internal static JsonSerializerSettings Settings(Func<string, Type, Object> resolveReference = null) => new JsonSerializerSettings
        {
            ContractResolver = new UnityContractResolver(),
            Converters = { new ObjectReferenceConverter(resolveReference ?? ((path, type) => Resources.Load(path, type))), new PolymorphicConverter() },
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        /// <summary>
        /// As Unity's serializer does for a new object: a serialized field left null gets an empty
        /// string, list or array, or a new instance of its serializable class.
        /// </summary>
        internal static void InitializeFields(object target, int depth = 0)
        {
            if (depth > 7) return;
            foreach (var field in SerializedFields(target.GetType()))
            {
                if (field.GetValue(target) != null) continue;
                var type = field.FieldType;
                object value = null;
                if (type == typeof(string)) value = "";
                else if (type.IsArray) value = Array.CreateInstance(type.GetElementType(), 0);
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(type);
                else if (type.IsClass && !type.IsAbstract && !typeof(Object).IsAssignableFrom(type) && type.IsDefined(typeof(SerializableAttribute), false)
                    && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    value = Activator.CreateInstance(type);
                    InitializeFields(value, depth + 1);
                }
                if (value != null) field.SetValue(target, value);
            }
        }

        /// <summary>Copies serialized fields, deep-copying lists, arrays and serializable classes.</summary>
        internal static void CopyFields(object from, object to, Func<object, object> remap)
        {
            foreach (var field in SerializedFields(from.GetType()))
                field.SetValue(to, Copy(field.GetValue(from), remap));
        }

        static object Copy(object value, Func<object, object> remap)
        {
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
            if (value is Object) return remap(value);
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), remap), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Copy(item, remap));
                return copy;
            }
            if (value.GetType().IsValueType || !value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            var clone = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, clone, remap);
            return clone;
        }

        sealed class UnityContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                SerializedFields(objectType).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }

        /// <summary>
        /// A field holding a UnityEngine.Object is written as the object's name and read from a
        /// string: a path inside the prefab being loaded, another Resources asset, or (for art) a
        /// blank placeholder carrying that name.
        /// </summary>
        sealed class ObjectReferenceConverter : JsonConverter
        {
            readonly Func<string, Type, Object> resolve;
            public ObjectReferenceConverter(Func<string, Type, Object> resolve) { this.resolve = resolve; }

            public override bool CanConvert(Type objectType) => typeof(Object).IsAssignableFrom(objectType);

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                if (reader.TokenType != JsonToken.String) { reader.Skip(); return null; }
                var path = (string)reader.Value;
                var found = resolve(path, objectType);
                if (found != null || typeof(Component).IsAssignableFrom(objectType) || objectType == typeof(GameObject) || typeof(ScriptableObject).IsAssignableFrom(objectType))
                    return found;
                var placeholder = (Object)Activator.CreateInstance(objectType, true);
                placeholder.name = path;
                return placeholder;
            }

            /// <summary>
            /// Unity's JsonUtility writes such a field as an instance ID, not as a name.
            /// </summary>
            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) =>
                writer.WriteValue(value is Object o && o ? o.name : null);
        }
    }

    /// <summary>
    /// Odin's polymorphic fields: a value of an interface or abstract type is read from a JSON
    /// object whose "$type" names its class.
    /// </summary>
    sealed class PolymorphicConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType) =>
            (objectType.IsInterface || objectType.IsAbstract) && !typeof(Object).IsAssignableFrom(objectType) && !typeof(IEnumerable).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var json = Newtonsoft.Json.Linq.JToken.Load(reader);
            if (!(json is Newtonsoft.Json.Linq.JObject item) || item["$type"] == null) return null;
            var type = Resources.FindType((string)item["$type"]);
            item.Remove("$type");
            return item.ToObject(type, serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint) =>
            JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, FieldSerializer.Settings());
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        /// <summary>
        /// No check rejects UnityEngine.Object types here, which Unity's FromJson refuses.
        /// </summary>
        public static object FromJson(string json, Type type) => JsonConvert.DeserializeObject(json, type, FieldSerializer.Settings());
        public static void FromJsonOverwrite(string json, object objectToOverwrite) =>
            JsonConvert.PopulateObject(json, objectToOverwrite, FieldSerializer.Settings());
    }
}
