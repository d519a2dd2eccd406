// Stand-in for Easy Save 3 (ES3, ES3Settings, ES3NonSerializable): a small working replacement that
// keeps keys as JSON in files under Application.persistentDataPath, with an in-memory cache per file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field | AttributeTargets.Property)]
public class ES3NonSerializable : Attribute { }

public class ES3Settings
{
    public ES3.Location location = ES3.Location.File;
    public string path = "SaveFile.es3";

    public ES3Settings(string path, ES3.Location location) { this.path = path; this.location = location; }
    public ES3Settings(ES3.Location location) { this.location = location; }
}

public static class ES3
{
    /// <summary>
    /// Only File and Cache exist here, while Easy Save 3's Location also offers other places such
    /// as PlayerPrefs and Resources.
    /// </summary>
    public enum Location { File, Cache }

    private static readonly Dictionary<string, JsonObject> cache = new Dictionary<string, JsonObject>();
    private static readonly JsonSerializerOptions json = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

    public static void Save<T>(string key, T value) => Save(key, value, new ES3Settings(Location.File));
    public static void Save<T>(string key, T value, ES3Settings settings)
    {
        var store = Store(settings);
        store[key] = Write(value, typeof(T), false, 0);
        if (settings.location == Location.File) WriteFile(FullPath(settings.path), store);
    }

    public static T Load<T>(string key, T defaultValue) => Load(key, defaultValue, new ES3Settings(Location.File));
    public static T Load<T>(string key, T defaultValue, ES3Settings settings)
        => Store(settings).TryGetPropertyValue(key, out var node) ? (T)Read(node, typeof(T)) : defaultValue;

    public static bool KeyExists(string key) => KeyExists(key, new ES3Settings(Location.File));
    public static bool KeyExists(string key, ES3Settings settings) => Store(settings).ContainsKey(key);

    public static void DeleteKey(string key)
    {
        string full = FullPath(new ES3Settings(Location.File).path);
        if (!File.Exists(full)) return;
        var store = ReadFile(full);
        if (store.Remove(key)) WriteFile(full, store);
    }

    public static void DeleteFile(string filePath) => DeleteFile(filePath, new ES3Settings(Location.File));
    public static void DeleteFile(string filePath, ES3Settings settings)
    {
        string full = FullPath(filePath);
        if (settings.location == Location.Cache) cache.Remove(full);
        else if (File.Exists(full)) File.Delete(full);
    }

    public static void CacheFile(string filePath) { string full = FullPath(filePath); cache[full] = ReadFile(full); }

    public static void StoreCachedFile(string filePath) => WriteFile(FullPath(filePath), Store(new ES3Settings(filePath, Location.Cache)));

    // Images: width and height (int32), then RGBA bytes row by row.
    public static void SaveImage(Texture2D texture, string imagePath)
    {
        // Easy Save 3 encodes the image as PNG or JPG depending on the file extension; this stub
        // writes its own raw layout whatever the extension is.
        string full = FullPath(imagePath);
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        using var w = new BinaryWriter(File.Create(full));
        w.Write(texture.width); w.Write(texture.height);
        foreach (var c in texture.GetPixels())
            foreach (var f in new[] { c.r, c.g, c.b, c.a }) w.Write((byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f));
    }

    /// <summary>
    /// Reads only the raw layout that SaveImage in this stub writes, not the PNG or JPG files that
    /// Easy Save 3's LoadImage decodes.
    /// </summary>
    public static Texture2D LoadImage(string imagePath)
    {
        using var r = new BinaryReader(File.OpenRead(FullPath(imagePath)));
        int width = r.ReadInt32(), height = r.ReadInt32();
        var pixels = new Color[width * height];
        for (int i = 0; i < pixels.Length; i++)
        {
            var b = r.ReadBytes(4);
            pixels[i] = new Color(b[0] / 255f, b[1] / 255f, b[2] / 255f, b[3] / 255f);
        }
        var tex = new Texture2D(width, height);
        tex.SetPixels(pixels);
        tex.Apply();
        return tex;
    }

    private static string FullPath(string path) => Path.IsPathRooted(path) ? path : Path.Combine(Application.persistentDataPath, path);

    private static JsonObject Store(ES3Settings settings)
    {
        string full = FullPath(settings.path);
        if (settings.location != Location.Cache) return ReadFile(full);
        if (!cache.TryGetValue(full, out var store)) cache[full] = store = ReadFile(full);
        return store;
    }

    private static JsonObject ReadFile(string full) => File.Exists(full) ? (JsonObject)JsonNode.Parse(File.ReadAllText(full)) : new JsonObject();

    private static void WriteFile(string full, JsonObject store)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(full));
        File.WriteAllText(full, store.ToJsonString());
    }

    // ---- values to JSON and back ----
    // Scene objects are kept as their hierarchy path; ScriptableObjects by value (engine-object fields
    // inside them are left out); other classes and structs by their serializable fields.

    private static JsonNode Write(object v, Type declared, bool inAsset, int depth)
    {
        if (v == null || depth > 32) return null;
        if (v is UnityEngine.Object o)
        {
            if (o == null || inAsset) return null;
            if (o is ScriptableObject) { var so = WriteFields(o, declared, depth); so["__name"] = o.name; return so; }
            if (o is Component c) return new JsonObject { ["path"] = Engine.PathOf(c.transform) };
            // Only the hierarchy path is kept for a GameObject here, whereas Easy Save 3 saves the
            // GameObject together with its supported components and children.
            if (o is GameObject g) return new JsonObject { ["path"] = Engine.PathOf(g.transform) };
            return null;
        }
        var t = v.GetType();
        if (t.IsEnum) return v.ToString();
        if (t.IsPrimitive || v is string || v is decimal) return JsonSerializer.SerializeToNode(v, t, json);
        if (v is IDictionary d)
        {
            var args = DictArgs(t);
            var a = new JsonArray();
            foreach (DictionaryEntry e in d)
                a.Add(new JsonObject { ["key"] = Write(e.Key, args[0], inAsset, depth + 1), ["value"] = Write(e.Value, args[1], inAsset, depth + 1) });
            return a;
        }
        if (v is IList l)
        {
            var et = ElementType(t);
            var a = new JsonArray();
            foreach (var e in l) a.Add(Write(e, et, inAsset, depth + 1));
            return a;
        }
        return WriteFields(v, declared, depth);
    }

    private static JsonObject WriteFields(object v, Type declared, int depth)
    {
        var t = v.GetType();
        var obj = new JsonObject();
        if (t != declared) obj["__type"] = $"{t.FullName}, {t.Assembly.GetName().Name}";
        foreach (var f in Fields(t)) obj[f.Name] = Write(f.GetValue(v), f.FieldType, true, depth + 1);
        return obj;
    }

    private static object Read(JsonNode n, Type t)
    {
        if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
        if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            if (typeof(ScriptableObject).IsAssignableFrom(t))
            {
                var so = ScriptableObject.CreateInstance(TypeOf(n, t));
                if (n["__name"] is JsonNode name) so.name = (string)name;
                ReadFields(so, (JsonObject)n);
                return so;
            }
            var go = n["path"] is JsonNode p ? Engine.FindByPath((string)p) : null;
            if (go == null) return null;
            if (t == typeof(GameObject)) return go;
            var c = go.GetComponent(t);
            return c == null ? null : c;
        }
        if (t.IsEnum) return n.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, (string)n) : Enum.ToObject(t, n.Deserialize<long>());
        if (t.IsPrimitive || t == typeof(string) || t == typeof(decimal)) return n.Deserialize(t, json);
        if (typeof(IDictionary).IsAssignableFrom(t))
        {
            var args = DictArgs(t);
            var d = (IDictionary)Activator.CreateInstance(t);
            foreach (var e in (JsonArray)n)
            {
                var k = Read(e["key"], args[0]);
                if (k != null) d[k] = Read(e["value"], args[1]);
            }
            return d;
        }
        if (typeof(IList).IsAssignableFrom(t))
        {
            var et = ElementType(t);
            var items = ((JsonArray)n).Select(e => Read(e, et)).ToArray();
            if (t.IsArray) { var arr = Array.CreateInstance(et, items.Length); items.CopyTo(arr, 0); return arr; }
            var l = (IList)Activator.CreateInstance(t);
            foreach (var e in items) l.Add(e);
            return l;
        }
        var v = Activator.CreateInstance(TypeOf(n, t), true);
        ReadFields(v, (JsonObject)n);
        return v;
    }

    private static void ReadFields(object v, JsonObject n)
    {
        foreach (var f in Fields(v.GetType()))
            if (n.TryGetPropertyValue(f.Name, out var fn)) f.SetValue(v, Read(fn, f.FieldType));
    }

    private static Type TypeOf(JsonNode n, Type declared) => n["__type"] is JsonNode tn ? Type.GetType((string)tn, true) : declared;

    // Unity's serialization rule: public or [SerializeField]/[SerializeReference] instance fields, not
    // [NonSerialized]; [ES3NonSerializable] fields and types are skipped, and so are fields holding
    // engine objects (alone or in a collection): the caller re-links those.
    private static IEnumerable<FieldInfo> Fields(Type t)
    {
        for (; t != null && t != typeof(object) && t != typeof(ScriptableObject) && t != typeof(UnityEngine.Object); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (f.IsInitOnly || f.IsNotSerialized || f.IsDefined(typeof(ES3NonSerializable))) continue;
                if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)) && !f.IsDefined(typeof(SerializeReference))) continue;
                var ft = f.FieldType;
                while (ft != typeof(string) && ElementType(ft) is Type et) ft = et;
                // Easy Save 3 keeps such engine-object fields as references, but this stub leaves
                // them out of the JSON, so after a load they keep whatever value the new instance
                // already has.
                if (typeof(UnityEngine.Object).IsAssignableFrom(ft) || ft.IsDefined(typeof(ES3NonSerializable))) continue;
                yield return f;
            }
    }

    private static Type ElementType(Type t)
    {
        if (t.IsArray) return t.GetElementType();
        var g = t.GetInterfaces().Append(t).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>));
        return g?.GetGenericArguments()[0];
    }

    private static Type[] DictArgs(Type t)
        => t.GetInterfaces().Append(t).FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDictionary<,>))?.GetGenericArguments()
           ?? new[] { typeof(object), typeof(object) };
}
