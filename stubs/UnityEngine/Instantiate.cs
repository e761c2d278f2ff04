// Stand-in for the Unity engine (UnityEngine): Object.Instantiate, a deep copy of an object tree by reflection; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject tree. As Unity's serializer: public and [SerializeField] fields of scripts are copied
    /// (engine stand-in types: all their own fields), others keep their initial values; references to objects inside
    /// the copied tree point at the copies; arrays, lists and [Serializable] classes are copied; UnityEvents get a new
    /// event with the same listeners (retargeted to the copies when a listener's target is inside the tree).
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 8;

        internal static Object Instantiate(Object original, Transform parent)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if ((object)srcGo == null && (object)srcComp == null)
            {
                Object copy = (Object)CloneAsset(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            if ((object)srcGo == null)
            {
                srcGo = srcComp.gameObject;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceComparer.Instance);
            GameObject root = CopyTree(srcGo.transform, map);
            root.name = srcGo.name + "(Clone)";
            foreach (KeyValuePair<object, object> p in new List<KeyValuePair<object, object>>(map))
            {
                Component from = p.Key as Component;
                if ((object)from != null && !(from is Transform))
                {
                    CopyFields(from, p.Value, map);
                }
            }
            if ((object)parent != null)
            {
                root.transform.SetParent(parent, false);
            }
            else
            {
                root.transform.m_localPosition = srcGo.transform.position;
                root.transform.m_localScale = srcGo.transform.m_localScale;
                root.transform.m_localEuler = srcGo.transform.eulerAngles;
            }
            Lifecycle.Activate(root);
            return (object)srcComp != null ? (Object)map[srcComp] : root;
        }

        private static object CloneAsset(Object original)
        {
            MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return mc.Invoke(original, null);
        }

        private static GameObject CopyTree(Transform src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, src is RectTransform);
            go.m_activeSelf = src.gameObject.m_activeSelf;
            Transform t = go.transform;
            map[src.gameObject] = go;
            map[src] = t;
            t.m_localPosition = src.m_localPosition;
            t.m_localScale = src.m_localScale;
            t.m_localEuler = src.m_localEuler;
            if (src is RectTransform)
            {
                CopyFields(src, t, map);
            }
            foreach (Component c in src.gameObject.m_components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                Behaviour b = copy as Behaviour;
                if ((object)b != null)
                {
                    b.m_enabled = ((Behaviour)c).m_enabled;
                }
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_children)
            {
                GameObject cgo = CopyTree(child, map);
                cgo.transform.m_parent = t;
                t.m_children.Add(cgo.transform);
            }
            return go;
        }

        private static bool IsEngineBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(Transform) || t == typeof(object);
        }

        private static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); !IsEngineBase(t); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialized(f, engine))
                    {
                        continue;
                    }
                    object v = f.GetValue(from);
                    object c;
                    if (CopyValue(v, f.FieldType, map, 0, out c))
                    {
                        f.SetValue(to, c);
                    }
                }
            }
        }

        private static bool Serialized(FieldInfo f, bool engine)
        {
            if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
            {
                return false;
            }
            if (!engine && !f.IsPublic && f.GetCustomAttributes(typeof(SerializeField), true).Length == 0)
            {
                return false;
            }
            return SerializableType(f.FieldType, 0);
        }

        private static bool SerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object) || t.IsPointer)
            {
                return false;
            }
            // A jagged array such as int[][] still passes, because its innermost element type is
            // checked at depth 2 and primitives return true before this test. Unity does not
            // serialize jagged arrays or nested containers.
            if (depth > 1)
            {
                return false;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && SerializableType(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return SerializableType(t.GetGenericArguments()[0], depth + 1);
            }
            if (typeof(Events.UnityEventBase).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsValueType)
            {
                return !t.IsGenericType || t.IsDefined(typeof(SerializableAttribute), false);
            }
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(IEnumerable).IsAssignableFrom(t);
        }

        /// <summary>The copy of a field value; false when the field keeps its initial value.</summary>
        private static bool CopyValue(object v, Type declared, Dictionary<object, object> map, int depth, out object copy)
        {
            copy = v;
            if (v == null)
            {
                return true;
            }
            Object o = v as Object;
            if ((object)o != null)
            {
                object mapped;
                if (map.TryGetValue(o, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string)
            {
                return true;
            }
            // Past eight nested levels the field keeps its initial value. Unity's serializer stops
            // at a depth of ten instead.
            if (depth >= MaxDepth)
            {
                return false;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    object e;
                    if (CopyValue(arr.GetValue(i), t.GetElementType(), map, depth + 1, out e))
                    {
                        na.SetValue(e, i);
                    }
                }
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                Type et = t.GetGenericArguments()[0];
                foreach (object item in src)
                {
                    object e;
                    CopyValue(item, et, map, depth + 1, out e);
                    nl.Add(e);
                }
                copy = nl;
                return true;
            }
            Events.UnityEventBase ev = v as Events.UnityEventBase;
            if (ev != null)
            {
                Events.UnityEventBase ne = (Events.UnityEventBase)Activator.CreateInstance(t, true);
                // Every listener is carried over, including those added with AddListener at
                // runtime. In Unity only persistent listeners are serialized, so runtime listeners
                // are not copied to the clone.
                foreach (Delegate d in ev.m_listeners)
                {
                    object target;
                    if (d.Target != null && map.TryGetValue(d.Target, out target))
                    {
                        ne.m_listeners.Add(Delegate.CreateDelegate(d.GetType(), target, d.Method));
                    }
                    else
                    {
                        ne.m_listeners.Add(d);
                    }
                }
                copy = ne;
                return true;
            }
            // A struct is returned as it is, so any object references inside it still point at the
            // originals. Unity's serializer copies a serializable struct field by field and remaps
            // those references to the clones.
            if (t.IsValueType)
            {
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false))
            {
                object nc;
                try
                {
                    nc = Activator.CreateInstance(t, true);
                }
                catch (MissingMethodException)
                {
                    return true;
                }
                for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
                {
                    foreach (FieldInfo f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.GetCustomAttributes(typeof(SerializeField), true).Length > 0))
                        {
                            object fc;
                            if (CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out fc))
                            {
                                f.SetValue(nc, fc);
                            }
                        }
                    }
                }
                copy = nc;
                return true;
            }
            return true;
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object a, object b)
            {
                return ReferenceEquals(a, b);
            }

            public int GetHashCode(object o)
            {
                return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
            }
        }
    }
}
