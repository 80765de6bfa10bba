// Stand-in for the Unity engine: serialized fields, plain. Unity fills a component's inspector
// fields from the scene or prefab file before its Awake; here such values are JSON:
//   {"field": value, ...}   a field of the component by name, its value read by the field's type:
//   - GameObject: a prefab, described by its name alone, "Db.prefab", or as
//     {"name": "Db.prefab", "children": [...], "components": {"Type": {"field": value, ...}}},
//     where each child is described alike and each listed component (by its type's full name,
//     e.g. "UnityEngine.UI.Text") is added and its fields are read in this same form; an object
//     described for a field of a prefab's component is a child of that prefab, as in a prefab file;
//     "active": false (optional) makes the object inactive, "asset": true a prefab of its own
//     (another prefab that this one's fields name, not a part of it); or an object described
//     before, by its path from the top (the scene object whose fields these are, or the prefab):
//     {"path": "TabBar/None"}, {"path": ""} for the top itself;
//   - a component type (Text, Button, a game script...): an object given the same way; the
//     field gets its component of the field's type, added when the description doesn't list it;
//   - any other engine asset type (AudioClip, Sprite, Texture2D, AudioMixer...): a name, "Shot",
//     which makes a blank placeholder asset of that type and name ({"name": "Shot"} reads alike);
//   - a list or array: a JSON array of its items, each read by these rules;
//   - a [Serializable] class: {"field": value, ...}, its fields (private [SerializeField] ones
//     too) read by these rules;
//   - anything else: the plain JSON value (numbers, strings, true/false, enums by name or
//     number, a Vector3 as {"x": 1, "y": 2, "z": 3}).
// As in Unity, a serialized field (public or [SerializeField]) of a string, list, array or
// [Serializable]-class type is never null, nor is an item of such a list or array: a new
// component and each class value made here get "", an empty list or array, or a blank class
// value wherever nothing else is set.
// A scene object's fields may start with "children": [...], described as above, which are live
// children of it, as a scene file holds them: in its scene, awoken with it, and so are the objects
// described for their components' fields. Everywhere else a described object is a prefab. An
// object's children are made before its components' fields are read, so those fields can name
// them by path. A UnityEvent (a Button's onClick) keeps the calls the inspector sets:
// {"persistentCalls": [{"target": {"path": ""}, "method": "cbChangeState", "argument": {"path": "TabBar/States"}}]}.
// The same prefab form is an asset entry of a bundle file (Scenes.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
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

        /// <summary>
        /// A prefab (in no scene, never awoken) with the described children, components and values;
        /// a part of <paramref name="parent"/> when given, live when that is (paths start at <paramref name="top"/>).
        /// </summary>
        internal static GameObject Prefab(JsonElement asset, GameObject parent = null, Transform top = null)
        {
            string name = Path.GetFileNameWithoutExtension(NameOf(asset));
            if (asset.ValueKind == JsonValueKind.Object && asset.TryGetProperty("asset", out JsonElement own) && own.GetBoolean()) parent = null;
            GameObject go = parent != null && !parent.mIsAsset ? new GameObject(name) : GameObject.Prefab(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            else top = go.transform;
            if (asset.ValueKind != JsonValueKind.Object) return go;
            if (asset.TryGetProperty("active", out JsonElement active)) go.SetActive(active.GetBoolean());
            JsonProperty[] components = asset.TryGetProperty("components", out JsonElement c) ? c.EnumerateObject().ToArray() : new JsonProperty[0];
            Component[] added = components.Select(x => go.AddComponent(TypeNamed(x.Name))).ToArray();
            if (asset.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Prefab(child, go, top);
            for (int i = 0; i < added.Length; i++) Fill(added[i], components[i].Value, go, top);
            return go;
        }

        /// <summary>Fills the fields (or the stand-in's own properties) named; objects described for a prefab's fields are parts of that prefab, a scene object's "children" live parts of it.</summary>
        internal static void Fill(object target, JsonElement fields, GameObject prefab = null, Transform top = null)
        {
            top = top ?? (target as Component)?.transform;
            foreach (JsonProperty p in fields.EnumerateObject())
            {
                if (p.Name == "children" && target is Component scene)
                {
                    foreach (JsonElement child in p.Value.EnumerateArray()) Prefab(child, scene.gameObject, top);
                    continue;
                }
                FieldInfo f = Fields(target.GetType()).FirstOrDefault(x => x.Name == p.Name || x.Name == "<" + p.Name + ">k__BackingField")
                    ?? throw new ArgumentException(target.GetType().Name + " has no field " + p.Name);
                f.SetValue(target, Read(p.Value, f.FieldType, prefab, top));
            }
        }

        static object Read(JsonElement value, Type type, GameObject prefab, Transform top)
        {
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = value.ValueKind == JsonValueKind.Object && value.TryGetProperty("path", out JsonElement path)
                    ? (path.GetString() == "" ? top : top.Find(path.GetString())).gameObject : Prefab(value, prefab, top);
                return type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                Object asset = (Object)Activator.CreateInstance(type, true);
                asset.name = NameOf(value);
                return asset;
            }
            Type item = ItemType(type);
            if (item != null)
            {
                object[] read = value.EnumerateArray().Select(v => Read(v, item, prefab, top)).ToArray();
                Array items = Array.CreateInstance(item, read.Length);
                Array.Copy(read, items, read.Length);
                return type.IsArray ? items : Activator.CreateInstance(type, items);
            }
            if (!IsSerializableClass(type)) return value.Deserialize(type, sOptions);
            object o = New(type);
            Fill(o, value, prefab, top);
            return o;
        }

        /// <summary>A new value as Unity makes one: by the constructor without parameters when there is one, then blanks where its serialized fields hold null.</summary>
        internal static object New(Type type)
        {
            object o = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
            foreach (FieldInfo f in Fields(type))
                if (IsSerialized(f)) f.SetValue(o, Blank(f.GetValue(o), f.FieldType));
            return o;
        }

        /// <summary>A serialized value as Unity keeps it: a string, list, array or [Serializable] class is never null, nor is an item of a list or array.</summary>
        static object Blank(object value, Type type)
        {
            Type item = ItemType(type);
            if (value is IList items && item != null)
                for (int i = 0; i < items.Count; i++) items[i] = Blank(items[i], item);
            if (value != null) return value;
            if (type == typeof(string)) return "";
            if (type.IsArray) return Array.CreateInstance(item, 0);
            return item != null || IsSerializableClass(type) ? New(type) : null;
        }

        /// <summary>The item type of a list or array field; null for any other type.</summary>
        static Type ItemType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
        }

        internal static bool IsSerialized(FieldInfo f) { return f.IsPublic || f.IsDefined(typeof(SerializeField), false); }

        /// <summary>A [Serializable] class or struct of the game's or a package's own, whose values Unity keeps field by field.</summary>
        internal static bool IsSerializableClass(Type type)
        {
            return type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly && !typeof(Object).IsAssignableFrom(type);
        }

        /// <summary>The instance fields of the type and of its bases below UnityEngine.Object.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) yield return f;
        }

        static Type TypeNamed(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                ?? throw new ArgumentException("No component type " + name);
        }
    }
}
