// Stand-in for Unity's engine (UnityEngine): serialization as far as the scripts see it. A new
// script's serialized fields are never null, and Instantiate deep-copies a hierarchy, pointing the
// copied fields at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField)));
        }

        static bool IsStub(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static IEnumerable<FieldInfo> OwnFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Fields)) yield return f;
        }

        internal static void FillSerialized(object target, int depth = 0)
        {
            if (depth > 7 || IsStub(target.GetType())) return;
            foreach (FieldInfo f in OwnFields(target.GetType()))
            {
                if (!Serialized(f) || f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                object value = null;
                if (t == typeof(string)) value = "";
                else if (t.IsArray) value = Array.CreateInstance(t.GetElementType(), 0);
                else if (typeof(Object).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || typeof(Delegate).IsAssignableFrom(t)) continue;
                else if (typeof(IList).IsAssignableFrom(t) || typeof(UnityEventBase).IsAssignableFrom(t)) value = Activator.CreateInstance(t);
                else if (t.IsDefined(typeof(SerializableAttribute)) && t.IsClass)
                {
                    value = Activator.CreateInstance(t, true);
                    FillSerialized(value, depth + 1);
                }
                if (value != null) f.SetValue(target, value);
            }
        }

        internal static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Engine.Defer(() =>
            {
                copy = Make(source, map);
                foreach (var pair in map)
                    if (pair.Key is Component c) CopyFields(c, pair.Value, map);
            });
            copy.name = source.name + "(Clone)";
            return (Object)map[original];
        }

        static GameObject Make(GameObject source, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name);
            go.active = source.active;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject made = Make(child.gameObject, map);
                made.transform.parentTransform = go.transform;
                go.transform.children.Add(made.transform);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in OwnFields(source.GetType()))
            {
                if (f.Name == nameof(Transform.parentTransform) || f.IsInitOnly) continue;
                // Fields declared in the stub are copied whether serialized or not, so listeners
                // added to a UnityEvent with AddListener pass to the copy still bound to the
                // original's targets, unlike Unity, which copies only persistent listeners.
                if (IsStub(f.DeclaringType) || Serialized(f)) f.SetValue(target, Copy(f.GetValue(source), map));
            }
        }

        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string || value is Delegate) return value;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map), i);
                return result;
            }
            if (value is IList list)
            {
                var result = (IList)Activator.CreateInstance(t);
                foreach (object item in list) result.Add(Copy(item, map));
                return result;
            }
            if (value is UnityEventBase || t.IsDefined(typeof(SerializableAttribute)))
            {
                object result = Activator.CreateInstance(t, true);
                CopyFields(value, result, map);
                return result;
            }
            return value;
        }
    }
}
