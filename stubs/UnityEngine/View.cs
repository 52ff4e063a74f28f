// Plain stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Builds a prefab from its view: one line an object, its path under the root ("." for the root),
    /// then its components, each "Type" or "Type:field=value;field=value". A field of a component type
    /// takes the path of the object whose component it is.
    /// </summary>
    static class View
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject Build(string rootName, string view, Transform parent)
        {
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            List<Action> fields = new List<Action>();
            Engine.building++;
            try
            {
                foreach (string line in view.Split('\n'))
                {
                    string[] parts = line.Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 0) continue;
                    string path = parts[0];
                    Type[] kinds = parts.Skip(1).Select(p => Find(p.Split(':')[0])).ToArray();
                    bool ui = kinds.Any(t => typeof(Graphic).IsAssignableFrom(t) || t == typeof(Canvas) || t == typeof(RectTransform));
                    int slash = path.LastIndexOf('/');
                    GameObject go = new GameObject(path == "." ? rootName : path.Substring(slash + 1), ui);
                    go.transform.SetParent(path == "." ? parent : objects[slash < 0 ? "." : path.Substring(0, slash)].transform);
                    objects[path] = go;
                    for (int i = 0; i < kinds.Length; i++)
                    {
                        Component target = go.GetComponent(kinds[i]) ?? go.AddComponent(kinds[i]);
                        string[] split = parts[i + 1].Split(new[] { ':' }, 2);
                        if (split.Length < 2) continue;
                        foreach (string pair in split[1].Split(';'))
                        {
                            string[] kv = pair.Split(new[] { '=' }, 2);
                            fields.Add(() => Set(target, kv[0], kv[1], objects));
                        }
                    }
                }
                fields.ForEach(set => set());
            }
            finally { Engine.building--; }
            GameObject root = objects["."];
            if (root.activeInHierarchy) Engine.Propagate(root, true);
            return root;
        }

        static Type Find(string typeName)
        {
            Type type;
            if (!types.TryGetValue(typeName, out type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a == typeof(Object).Assembly || a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                    .SelectMany(a => a.GetTypes())
                    .First(t => t.Name == typeName && typeof(Object).IsAssignableFrom(t));
                types[typeName] = type;
            }
            return type;
        }

        static void Set(object target, string field, string value, Dictionary<string, GameObject> objects)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(field, flags);
                PropertyInfo p = f == null ? t.GetProperty(field, flags) : null;
                if (f != null) f.SetValue(target, Parse(f.FieldType, value, objects));
                else if (p != null) p.SetValue(target, Parse(p.PropertyType, value, objects));
                else continue;
                return;
            }
            throw new ArgumentException("no field " + field + " on " + target.GetType().Name);
        }

        static object Parse(Type type, string value, Dictionary<string, GameObject> objects)
        {
            if (type.IsArray)
            {
                string[] items = value.Split(',');
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Parse(type.GetElementType(), items[i], objects), i);
                return array;
            }
            if (type == typeof(Vector3) || type == typeof(Vector2))
            {
                float[] n = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                Vector3 v = new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
                return type == typeof(Vector2) ? (object)(Vector2)v : v;
            }
            if (type == typeof(GameObject)) return objects[value];
            if (typeof(Component).IsAssignableFrom(type)) return objects[value].GetComponent(type);
            if (type.IsEnum) return Enum.Parse(type, value);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
