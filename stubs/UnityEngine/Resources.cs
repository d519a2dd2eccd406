// Stand-in for the Unity engine (UnityEngine.Resources): assets come from the `Resources` folder
// next to the running assemblies. `<path>.csv`/`.txt` is a TextAsset read as is; `<path>.json` is
// a ScriptableObject (of the asked type, or of the class named by a top-level "$type") filled from
// its serialized fields by name; sprites, textures and clips are blank placeholders named after
// the asset. Each asset is loaded once (Engine.Reset clears the cache).
// JSON values: numbers, bools, strings, enums (name or number), Color {"r","g","b","a"} or
// "#RRGGBB[AA]", vectors {"x","y"[,"z"]}, arrays/lists, objects for [Serializable] classes and
// structs (a "$type" key picks the class, as for [SerializeReference] fields of interface
// type), objects for dictionaries, and for a field holding an asset its resource path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Video;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly string[] s_TextExt = { ".csv", ".txt", ".bytes", ".json" };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            var name = Path.GetFileName(full);
            foreach (var f in Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == name && !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal))
            {
                var a = LoadFile(f, type);
                if (a != null) return a;
            }
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta"))
                .OrderBy(f => Path.GetRelativePath(dir, f), StringComparer.Ordinal)
                .Select(f => LoadFile(f, type)).Where(a => a != null).ToArray();
        }

        static Object LoadFile(string file, Type type)
        {
            var ext = Path.GetExtension(file).ToLowerInvariant();
            var name = Path.GetFileNameWithoutExtension(file);
            Object Cached(string kind, Func<Object> make)
            {
                var key = file + "|" + kind;
                if (!s_Cache.TryGetValue(key, out var o)) s_Cache[key] = o = make();
                return o;
            }
            Object r = null;
            if (ext == ".json" && (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object)))
            {
                var key = file + "|asset";
                if (!s_Cache.TryGetValue(key, out r))
                {
                    using var doc = JsonDocument.Parse(File.ReadAllText(file));
                    var root = doc.RootElement;
                    var t = root.TryGetProperty("$type", out var tn) ? FindType(tn.GetString()) : type;
                    if (t == typeof(Object)) r = Cached("text", () => new TextAsset(File.ReadAllText(file)) { name = name });
                    else r = ScriptableObject.Create(t, so => { so.name = name; s_Cache[key] = so; Fill(so, root); });
                }
            }
            else if (s_TextExt.Contains(ext) && type.IsAssignableFrom(typeof(TextAsset)))
                r = Cached("text", () => new TextAsset(File.ReadAllText(file)) { name = name });
            else if (!s_TextExt.Contains(ext))
            {
                // When plain Object is asked for, a non-text file becomes an audio clip, a video
                // clip or a texture by its extension alone, so a prefab or model file comes back
                // as a blank Texture2D, where Unity returns whatever the file was imported as.
                var t = type == typeof(Object) ? (ext == ".wav" || ext == ".ogg" || ext == ".mp3" ? typeof(AudioClip) : ext == ".mp4" || ext == ".webm" ? typeof(VideoClip) : typeof(Texture2D)) : type;
                r = Placeholder(t, name, file);
            }
            return r != null && type.IsInstanceOfType(r) ? r : null;
        }

        // A blank stand-in for an asset of type t (one per type and key).
        static Object Placeholder(Type t, string name, string key)
        {
            key = "placeholder|" + t.FullName + "|" + key;
            if (s_Cache.TryGetValue(key, out var o)) return o;
            if (t == typeof(Sprite)) o = Sprite.Blank(name);
            else if (t == typeof(Texture2D) || t == typeof(Texture)) o = new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = name };
            else if (t == typeof(AudioClip)) o = new AudioClip { name = name };
            else if (t == typeof(VideoClip)) o = new VideoClip { name = name };
            else if (t == typeof(Material)) o = new Material { name = name };
            else return null;
            return s_Cache[key] = o;
        }

        static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out var t)) return t;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = asm.GetType(name) ?? asm.GetTypes().FirstOrDefault(x => x.Name == name);
                if (t != null) break;
            }
            if (t == null) throw new InvalidDataException("Unknown $type '" + name + "'");
            return s_Types[name] = t;
        }

        static void Fill(object target, JsonElement obj)
        {
            foreach (var f in Serialization.Fields(target.GetType()))
                if (obj.TryGetProperty(f.Name, out var v)) f.SetValue(target, Read(v, f.FieldType));
        }

        static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), CultureInfo.InvariantCulture) : e.GetDouble(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t))
            {
                var path = e.GetString();
                if (typeof(ScriptableObject).IsAssignableFrom(t) || t == typeof(TextAsset)) return Load(path, t);
                return Load(path, t) ?? Placeholder(t, path, "json|" + path);
            }
            if (t.IsArray)
            {
                var items = e.EnumerateArray().Select(x => Read(x, t.GetElementType())).ToArray();
                var a = Array.CreateInstance(t.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) a.SetValue(items[i], i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) l.Add(Read(x, t.GetGenericArguments()[0]));
                return l;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                var kv = t.GetGenericArguments();
                foreach (var p in e.EnumerateObject())
                    d[kv[0].IsEnum ? Enum.Parse(kv[0], p.Name) : Convert.ChangeType(p.Name, kv[0], CultureInfo.InvariantCulture)] = Read(p.Value, kv[1]);
                return d;
            }
            if (t == typeof(Color) && e.ValueKind == JsonValueKind.String)
            {
                var h = e.GetString().TrimStart('#');
                float B(int i) => int.Parse(h.Substring(i, 2), NumberStyles.HexNumber) / 255f;
                return new Color(B(0), B(2), B(4), h.Length >= 8 ? B(6) : 1f);
            }
            if (e.ValueKind == JsonValueKind.Array && (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color)))
            {
                var n = e.EnumerateArray().Select(x => (float)x.GetDouble()).ToArray();
                float N(int i, float d = 0) => i < n.Length ? n[i] : d;
                return t == typeof(Vector2) ? new Vector2(N(0), N(1)) : t == typeof(Vector3) ? new Vector3(N(0), N(1), N(2)) : (object)new Color(N(0), N(1), N(2), N(3, 1));
            }
            var type = e.TryGetProperty("$type", out var tn) ? FindType(tn.GetString()) : t;
            if (type.IsInterface || type.IsAbstract) throw new InvalidDataException("No $type given for a value of type " + t.Name);
            var o = t == typeof(Color) ? new Color(0, 0, 0, 1) : Serialization.New(type);
            Fill(o, e);
            return o;
        }
    }
}
