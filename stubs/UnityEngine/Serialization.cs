// Stand-in for the Unity engine: serialized fields, plain. Unity fills a component's inspector
// fields from the scene or prefab file before its Awake; here such values are JSON:
//   {"field": value, ...}   a value is read into the field's type (public fields, enums by name
//                           or number); a GameObject field takes a prefab described as
//   {"name": "Db.prefab", "components": {"ComponentType": {"field": value, ...}}}
// The same prefab form is an asset entry of a bundle file (Scenes.cs).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    static class Serialized
    {
        static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true, Converters = { new JsonStringEnumConverter() } };

        /// <summary>The asset's name: the entry itself when it is only a name.</summary>
        internal static string NameOf(JsonElement asset)
        {
            return asset.ValueKind == JsonValueKind.String ? asset.GetString() : asset.GetProperty("name").GetString();
        }

        /// <summary>A prefab (in no scene, never awoken) with the described components and values.</summary>
        internal static GameObject Prefab(JsonElement asset)
        {
            GameObject go = GameObject.Prefab(Path.GetFileNameWithoutExtension(NameOf(asset)));
            if (asset.ValueKind == JsonValueKind.Object && asset.TryGetProperty("components", out JsonElement components))
                foreach (JsonProperty c in components.EnumerateObject())
                    Fill(go.AddComponent(TypeNamed(c.Name)), c.Value);
            return go;
        }

        internal static void Fill(object target, JsonElement fields)
        {
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                FieldInfo f = FieldNamed(target.GetType(), p.Name);
                f.SetValue(target, f.FieldType == typeof(GameObject) ? Prefab(p.Value) : p.Value.Deserialize(f.FieldType, sOptions));
            }
        }

        static Type TypeNamed(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new ArgumentException("No component type " + name);
        }

        static FieldInfo FieldNamed(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new ArgumentException(type.Name + " has no field " + name);
        }
    }
}
