// Stand-in for UnityEngine (the Unity engine): the base of every engine object, with Instantiate, Destroy and the "destroyed equals null" comparison.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        #region Public Members

        public string name
        {
            get { return this is Component c && c.gameObject is GameObject g ? g.m_name : m_name; }
            set { if (this is Component c && c.gameObject is GameObject g) g.m_name = value; else m_name = value; }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>
        /// Clones the whole GameObject hierarchy of a GameObject or Component and returns the
        /// matching object of the clone, as Unity does. Other objects are copied member by member.
        /// </summary>
        public static T Instantiate<T>(T original) where T : UnityEngine.Object
        {
            return (T)Clone(original, null, true);
        }

        public static T Instantiate<T>(T original, UnityEngine.Transform parent) where T : UnityEngine.Object
        {
            return (T)Clone(original, parent, false);
        }

        public static T Instantiate<T>(T original, UnityEngine.Transform parent, bool worldPositionStays) where T : UnityEngine.Object
        {
            return (T)Clone(original, parent, worldPositionStays);
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(UnityEngine.Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>Destroys the object at the end of the frame once t seconds of scaled time have passed.</summary>
        public static void Destroy(UnityEngine.Object obj, float t)
        {
            if (!(obj is null))
            {
                Host.s_pendingDestroys.Add((obj, Time.s_time + t));
            }
        }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(UnityEngine.Object x, UnityEngine.Object y)
        {
            if (x is null)
            {
                return y is null || y.m_destroyed;
            }
            if (y is null)
            {
                return x.m_destroyed;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(UnityEngine.Object x, UnityEngine.Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return (other is null || other is Object) && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        #endregion

        #region Internal Members

        internal string m_name;
        internal bool m_destroyed;

        /// <summary>Destroys at once: OnDisable and OnDestroy first, then the object becomes null.</summary>
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.DestroyComponent();
            }
            else if (!(obj is Transform))
            {
                obj.m_destroyed = true;
            }
        }

        #endregion

        #region Private Members

        private const int MAX_DEPTH = 10;

        private static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // This shallow copy shares the original's lists, arrays and [Serializable]
                // objects, whereas Unity's Instantiate gives the copy its own copies of serialized
                // data.
                Object copy = (Object)original.MemberwiseClone();
                copy.m_name = original.name + "(Clone)";
                return copy;
            }

            // Every GameObject and Component of the original maps to its counterpart in the clone,
            // so that references inside the hierarchy can be re-pointed.
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject root = CloneTree(source, map, pairs);
            root.m_name = source.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
            }

            root.transform.CopyFrom(source.transform, true);
            root.transform.SetParent(parent, worldPositionStays);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var clone = new GameObject(source.name);
            clone.m_activeSelf = source.m_activeSelf;
            clone.transform.CopyFrom(source.transform, false);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.m_components)
            {
                if (!(component is Transform))
                {
                    Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
                    clone.Attach(copy);
                    map[component] = copy;
                    pairs.Add((component, copy));
                }
            }
            foreach (Transform child in source.transform.m_children)
            {
                CloneTree(child.gameObject, map, pairs).transform.Reparent(clone.transform, false);
            }
            return clone;
        }

        /// <summary>
        /// Copies what Unity serializes: public and [SerializeField] fields of game classes, and
        /// all fields of the engine's own classes. Engine bases hold the engine's bookkeeping.
        /// </summary>
        private static void CopyFields(object from, object to, Dictionary<object, object> map, int depth = 0)
        {
            if (from is Behaviour b)
            {
                ((Behaviour)to).m_enabled = b.m_enabled;
            }
            for (Type type = from.GetType(); type != null && type != typeof(object) && type != typeof(MonoBehaviour)
                && type != typeof(Behaviour) && type != typeof(Component) && type != typeof(Object); type = type.BaseType)
            {
                bool engine = type.Namespace != null && type.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false) || !(engine || field.IsPublic || field.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    if (TryCopy(field.GetValue(from), map, engine, depth, out object value))
                    {
                        field.SetValue(to, value);
                    }
                }
            }
        }

        private static bool TryCopy(object value, Dictionary<object, object> map, bool engine, int depth, out object copy)
        {
            copy = value;
            // A struct is copied as it stands, so a list or array held inside it stays shared with
            // the original, whereas Unity serializes the struct's fields and gives the clone its
            // own.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return true;
            }
            if (value is Object obj)
            {
                copy = map.TryGetValue(obj, out object mapped) ? mapped : obj;
                return true;
            }
            if (value is Events.UnityEventBase unityEvent)
            {
                copy = unityEvent.CloneFor(map);
                return true;
            }
            if (depth >= MAX_DEPTH)
            {
                return false;
            }
            if (value is Array array)
            {
                Array result = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    TryCopy(array.GetValue(i), map, engine, depth + 1, out object element);
                    result.SetValue(element, i);
                }
                copy = result;
                return true;
            }
            Type type = value.GetType();
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var result = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    TryCopy(item, map, engine, depth + 1, out object element);
                    result.Add(element);
                }
                copy = result;
                return true;
            }
            if (!(value is Delegate) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map, depth + 1);
                return true;
            }
            // Unity does not serialize other classes or delegates: the clone keeps its own.
            return engine;
        }

        #endregion
    }
}
