// Stand-in for Unity's serializer rules, shared by Object.Instantiate and JsonUtility: public and
// [SerializeField] fields whose types Unity serializes ([Serializable] classes and structs, lists,
// arrays, engine objects); no properties, dictionaries or delegates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class SerializationRules
    {
        public static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
                    && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                    && IsSerializable(f.FieldType));
        }

        public static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }
    }

    /// <summary>Object.Instantiate: clones a GameObject with its children and components.</summary>
    internal static class Cloner
    {
        public static Object Clone(Object original)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // Unity can also clone ScriptableObjects and other assets; this stub throws for
            // anything that is not a GameObject or a component.
            if (source == null) throw new NotSupportedException("Instantiate of " + original.GetType().Name);
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                foreach (FieldInfo f in SerializationRules.Fields(pair.Key.GetType()))
                {
                    f.SetValue(pair.Value, Copy(f.GetValue(pair.Key), map));
                }
            }
            root.isAsset = false;
            if (root.activeInHierarchy) EngineHost.ActivationChanged(root, true);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var go = EngineHost.NewPrefab(source.name);
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(c.GetType());
                go.AddClonedComponent(clone);
                map[c] = clone;
            }
            if (parent != null)
            {
                go.isAsset = false;
                go.transform.SetParent(parent.transform, false);
            }
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go, map);
            return go;
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // Unity's serializer has no null for a field of a custom [Serializable] class and
            // gives the clone a new instance; this stub keeps the null.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(Copy(item, map));
                return copy;
            }
            object result = RuntimeHelpers.GetUninitializedObject(t);
            foreach (FieldInfo f in SerializationRules.Fields(t)) f.SetValue(result, Copy(f.GetValue(value), map));
            return result;
        }
    }
}
