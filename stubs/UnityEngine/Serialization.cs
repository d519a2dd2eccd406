// Stand-in for the Unity engine (UnityEngine): the serialized-field rule shared by Instantiate
// (copying components and assets) and Resources (filling assets from JSON). A field is serialized
// when it is an instance field, not readonly, not [NonSerialized], not a delegate, and public or
// marked [SerializeField]/[SerializeReference]/[OdinSerialize]. Components and classes of the
// stand-ins themselves copy all their instance fields (they keep their state in private fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        static readonly object Skip = new object();
        static readonly MethodInfo s_Clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly HashSet<Type> s_EngineBases = new HashSet<Type> { typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject), typeof(ValueType) };

        static bool IsStandIn(Type t) => t.Assembly == typeof(Object).Assembly;

        internal static bool HasSerializeAttr(FieldInfo f) =>
            f.IsDefined(typeof(SerializeField), true) || f.IsDefined(typeof(SerializeReference), true)
            || f.GetCustomAttributes(true).Any(a => a.GetType().Name == "OdinSerializeAttribute");

        internal static FieldInfo[] Fields(Type type)
        {
            if (s_Fields.TryGetValue(type, out var r)) return r;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !s_EngineBases.Contains(t); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (IsStandIn(t) || (!f.IsInitOnly && (f.IsPublic || HasSerializeAttr(f)))) list.Add(f);
                }
            return s_Fields[type] = list.ToArray();
        }

        // Copies the serialized fields of `src` into `dst` (same type); Object references found in `map` are remapped.
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth = 0)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var v = CopyValue(f.GetValue(src), map, depth, f.IsDefined(typeof(SerializeReference), true) || IsStandIn(f.DeclaringType));
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool anyClass)
        {
            if (v is null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || (t.IsValueType && IsStandIn(t))) return v;
            if (depth > 10) return Skip;
            if (v is Array a)
            {
                var na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) na.SetValue(Element(a.GetValue(i), map, depth), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(Element(e, map, depth));
                return nl;
            }
            // Dictionaries are copied here, though Unity's own serializer skips dictionary fields.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var nd = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) nd[Element(e.Key, map, depth)] = Element(e.Value, map, depth);
                return nd;
            }
            if (t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t)) return Skip;
            if (t.IsValueType)
            {
                var box = s_Clone.Invoke(v, null);
                CopyFields(v, box, map, depth + 1);
                return box;
            }
            if (!anyClass && !t.IsDefined(typeof(SerializableAttribute), false)) return Skip;
            var copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
        static object Element(object e, Dictionary<Object, Object> map, int depth)
        {
            // Elements of arrays, lists and dictionaries are copied even when their class lacks
            // [Serializable], and an element that cannot be copied keeps its original reference,
            // while Unity requires a serializable element type.
            var c = CopyValue(e, map, depth + 1, true);
            return c == Skip ? e : c;
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }
    }
}
