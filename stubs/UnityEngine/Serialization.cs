// Stand-in for Unity's serialization: Instantiate's copy of a tree, prefabs read from JSON under
// Resources/, JsonUtility on System.Text.Json, and Resources.Load / LoadAll.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree for Instantiate, builds prefabs from JSON files under Resources,
    /// and stands in for Resources and JsonUtility. Clone copies the objects and components first
    /// and the fields after that, so a reference to any object inside the tree can be pointed at
    /// its copy. Prefab references are set only after the whole tree is built.
    /// </summary>
    internal static class Cloner
    {
        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && (f.IsPublic && !f.IsNotSerialized || f.IsDefined(typeof(SerializeField)));

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) yield return f;
        }

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            copy.name = source.name + "(Clone)";
            copy.transform.SetParent(parent, worldPositionStays);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object o in map.Values) if (o is GameObject g) g.building = false;
            Engine.Awaken(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag, building = true };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            Transform from = source.transform;
            if (from is RectTransform r)
            {
                copy.transform.BecomeRect();
                var to = (RectTransform)copy.transform;
                to.anchorMin = r.anchorMin; to.anchorMax = r.anchorMax; to.sizeDelta = r.sizeDelta; to.pivot = r.pivot;
            }
            copy.transform.localPosition = from.localPosition;
            copy.transform.localRotation = from.localRotation;
            copy.transform.localScale = from.localScale;
            map[from] = copy.transform;
            foreach (Component c in source.components.Skip(1).Where(c => !c.destroyed))
            {
                Component added = copy.AddComponent(c.GetType());
                if (c is Behaviour b) ((Behaviour)added).enabled = b.enabled;
                map[c] = added;
            }
            foreach (Transform child in from.children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                object value = f.GetValue(from);
                if (value is Events.UnityEventBase unityEvent) value = unityEvent.Copy(map);
                else if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
                else if (value is Array a)
                {
                    var copy = (Array)a.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                    value = copy;
                }
                else if (value != null && !value.GetType().IsValueType && !(value is string) && !(value is Object) && !value.GetType().IsSerializable) continue;
                // Any other reference, such as a List<T> or an instance of a [Serializable] class,
                // is assigned as it is, and an array gets only a shallow copy. The original and
                // the copy then share that object in this stub, unlike Unity, whose Instantiate
                // gives the copy its own list or object.
                f.SetValue(to, value);
            }
        }
    }

    /// <summary>
    /// Builds prefab assets from Resources/&lt;path&gt;.json: name, tag, active, components with fields, children.
    /// An event's saved calls are a list of {object (path under the root), component, method}.
    /// </summary>
    internal static class Prefabs
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
        };

        internal static GameObject Build(string json)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            Engine.buildingAsset = true;
            var links = new List<Action>();
            try { return Node(root, null, links); }
            finally { Engine.buildingAsset = false; links.ForEach(a => a()); }
        }

        static GameObject Node(JsonElement node, GameObject parent, List<Action> links)
        {
            var go = new GameObject(node.TryGetProperty("name", out JsonElement n) ? n.GetString() : "GameObject");
            if (node.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
            if (node.TryGetProperty("active", out JsonElement active)) go.SetActive(active.GetBoolean());
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (node.TryGetProperty("components", out JsonElement comps))
                foreach (JsonElement c in comps.EnumerateArray())
                {
                    Component added = go.AddComponent(ComponentType(c.GetProperty("type").GetString()));
                    Set(added, c, go, links);
                }
            if (node.TryGetProperty("children", out JsonElement children))
                foreach (JsonElement child in children.EnumerateArray()) Node(child, go, links);
            return go;
        }

        static Type ComponentType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t)))
                .FirstOrDefault(t => t != null) ?? throw new InvalidDataException("Unknown component " + name);

        /// <summary>Sets each JSON member on the field or property of that name.</summary>
        static void Set(object target, JsonElement values, GameObject owner, List<Action> links)
        {
            foreach (JsonProperty p in values.EnumerateObject())
            {
                if (p.Name == "type") continue;
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
                FieldInfo f = target.GetType().GetField(p.Name, all);
                PropertyInfo prop = f == null ? target.GetType().GetProperty(p.Name, all) : null;
                Type type = f?.FieldType ?? prop?.PropertyType ?? throw new InvalidDataException("No member " + p.Name + " on " + target.GetType().Name);
                Action<object> assign = v => { if (f != null) f.SetValue(target, v); else prop.SetValue(target, v); };
                JsonElement value = p.Value;
                if (typeof(Events.UnityEventBase).IsAssignableFrom(type))
                    links.Add(() => ((Events.UnityEventBase)f.GetValue(target)).calls.AddRange(value.EnumerateArray().Select(call =>
                        ((MonoBehaviour)Reference(call.GetProperty("object"), ComponentType(call.GetProperty("component").GetString()), owner, links),
                            call.GetProperty("method").GetString()))));
                else if (typeof(Object).IsAssignableFrom(type) || type.IsArray && typeof(Object).IsAssignableFrom(type.GetElementType()))
                    links.Add(() => assign(Reference(value, type, owner, links)));
                else assign(value.Deserialize(type, options));
            }
        }

        /// <summary>A string names a path under the prefab's root (components, objects) or a Resources path (assets).</summary>
        static object Reference(JsonElement value, Type type, GameObject owner, List<Action> links)
        {
            if (type.IsArray)
            {
                var items = value.EnumerateArray().Select(e => Reference(e, type.GetElementType(), owner, links)).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (value.ValueKind == JsonValueKind.Object)
            {
                var asset = (Object)Activator.CreateInstance(type, true);
                Set(asset, value, owner, links);
                return asset;
            }
            string path = value.GetString();
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Resources.Load(path, type);
            Transform root = owner.transform.root;
            Transform t = path.Length == 0 ? root : root.Find(path);
            return type == typeof(GameObject) ? t.gameObject : t.GetComponent(type);
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path, Type type)
        {
            Object asset = LoadAsset(path, type);
            if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
            return type.IsInstanceOfType(asset) ? asset : null;
        }

        public static Object[] LoadAll(string path, Type type)
        {
            string dir = Path.Combine(Folder, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Path.Combine(path, Path.GetFileNameWithoutExtension(f)))
                .Distinct().OrderBy(p => p, StringComparer.Ordinal).Select(p => Load(p, type)).Where(o => o != null).ToArray();
        }

        static Object LoadAsset(string path, Type type)
        {
            bool prefab = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            // Any type other than GameObject, a Component or AudioClip is looked up as a .png and
            // built as a Texture2D. Unity's Resources.Load instead returns assets of any type.
            string file = Path.Combine(Folder, path + (prefab ? ".json" : type == typeof(AudioClip) ? ".wav" : ".png"));
            if (loaded.TryGetValue(file, out Object cached) && cached) return cached;
            if (!File.Exists(file)) return null;
            Object asset = prefab ? Prefabs.Build(File.ReadAllText(file))
                : type == typeof(AudioClip) ? AudioClip.FromWav(File.ReadAllBytes(file)) : (Object)Texture2D.FromPng(File.ReadAllBytes(file));
            asset.name = Path.GetFileName(path);
            return loaded[file] = asset;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) => Object.all.Where(o => !o.destroyed && type.IsInstanceOfType(o)).ToArray();
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } },
        };

        /// <summary>Keeps the public fields that Unity serializes; properties and [NonSerialized] fields drop out.</summary>
        static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object) return;
            // System.Text.Json with IncludeFields sees only public fields, so a private
            // [SerializeField] field is neither written nor read here. Unity's JsonUtility does
            // serialize such fields.
            foreach (JsonPropertyInfo p in info.Properties.ToArray())
                if (!(p.AttributeProvider is FieldInfo f) || f.IsNotSerialized) info.Properties.Remove(p);
        }

        public static string ToJson(object obj, bool prettyPrint = false) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(options) { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => string.IsNullOrWhiteSpace(json) ? default : JsonSerializer.Deserialize<T>(json, options);
    }
}
