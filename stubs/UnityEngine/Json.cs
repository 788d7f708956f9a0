// Stand-in for Unity's JsonUtility over System.Text.Json: like Unity it writes and reads the public
// instance fields only (no properties, no [NonSerialized] fields, no DateTime fields, which Unity cannot serialize).
using System;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions compact = MakeOptions();

        static JsonSerializerOptions MakeOptions()
        {
            var resolver = new DefaultJsonTypeInfoResolver();
            resolver.Modifiers.Add(KeepUnityFields);
            return new JsonSerializerOptions
            {
                IncludeFields = true,
                NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
                TypeInfoResolver = resolver,
            };
        }

        static void KeepUnityFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (!IsUnityField(info.Properties[i].AttributeProvider as FieldInfo))
                    info.Properties.RemoveAt(i);
        }

        /// <summary>
        /// Private fields marked [SerializeField] are left out here, while Unity's JsonUtility
        /// writes and reads them too.
        /// </summary>
        static bool IsUnityField(FieldInfo f) =>
            f != null && f.IsPublic && !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
            && f.FieldType != typeof(DateTime) && f.FieldType != typeof(DateTime?);

        public static string ToJson(object obj)
        {
            if (obj == null) return "";
            return JsonSerializer.Serialize(obj, obj.GetType(), compact);
        }

        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) return typeof(T).IsValueType ? (T)Activator.CreateInstance(typeof(T)) : default;
            return (T)JsonSerializer.Deserialize(json, typeof(T), compact);
        }

        /// <summary>Sets each public field of <paramref name="target"/> named in the JSON; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object target)
        {
            if (target == null) throw new ArgumentNullException(nameof(target));
            if (string.IsNullOrEmpty(json)) return;
            using var doc = JsonDocument.Parse(json);
            if (doc.RootElement.ValueKind != JsonValueKind.Object)
                throw new ArgumentException("JSON must be an object to overwrite " + target.GetType().Name);
            foreach (var prop in doc.RootElement.EnumerateObject())
            {
                var field = target.GetType().GetField(prop.Name, BindingFlags.Public | BindingFlags.Instance);
                if (!IsUnityField(field)) continue;
                field.SetValue(target, prop.Value.Deserialize(field.FieldType, compact));
            }
        }
    }
}
