// Stand-in for the Unity engine: the copying behind Object.Instantiate (object trees, fields, reference remapping).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Instantiate copies a GameObject tree: every child, every component, and every instance field of the
    /// components (any accessibility, up the class hierarchy, but not the engine's own bookkeeping and not
    /// [NonSerialized] fields). Values copied: primitives, strings, enums, structs, engine objects, arrays,
    /// List&lt;T&gt; and [Serializable] classes (deep, as Unity serializes them). Engine objects inside the
    /// copied tree are replaced by their copies, others are kept. Other values (dictionaries, sets, events,
    /// plain classes) are not copied: the clone keeps what its constructor and field initializers made.
    /// </summary>
    internal static class Cloner
    {
        private static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();

        private static readonly HashSet<Type> s_bookkeeping = new HashSet<Type>
        {
            typeof(object), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
            typeof(Transform), typeof(RectTransform), typeof(GameObject), typeof(ScriptableObject)
        };

        internal static object CreateInstance(Type t)
        {
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor is null)
            {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
            return ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3 pos, Quaternion rot, bool setPose)
        {
            if (!Object.IsAlive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject srcGo = original as GameObject;
            if (srcGo is null && original is Component comp)
            {
                srcGo = comp.gameObject;
            }
            if (srcGo is null)
            {
                Object copy = (Object)CreateInstance(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }

            GameObject clone = CloneTree(srcGo, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component src && !(src is Transform))
                {
                    CopyFields(src, pair.Value, map);
                }
            }
            clone.name = srcGo.name + "(Clone)";

            Transform t = clone.m_transform;
            Transform ot = srcGo.m_transform;
            if (!(parent is null))
            {
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            // Only the position is set here: the rotation argument is never applied, and when
            // world space is kept only the world position is restored, whereas Unity's Instantiate
            // applies the given rotation and, when keeping world space, also keeps world rotation
            // and scale.
            if (setPose)
            {
                t.position = pos;
            }
            else if (parent is null || worldStays)
            {
                t.position = ot.position;
            }
            clone.m_scene = SceneManager.CreationScene;
            clone.m_isAsset = false;
            Engine.RefreshActivation(clone, true);
            return (Object)map[original];
        }

        private static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name, true);
            go.m_activeSelf = src.m_activeSelf;
            go.m_layer = src.m_layer;
            go.m_tag = src.m_tag;
            map[src] = go;
            if (src.m_transform is RectTransform)
            {
                go.EnsureRectTransform();
            }
            Transform st = src.m_transform;
            Transform t = go.m_transform;
            t.m_localPosition = st.m_localPosition;
            t.m_localRotation = st.m_localRotation;
            t.m_localScale = st.m_localScale;
            map[st] = t;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component nc = (Component)CreateInstance(c.GetType());
                nc.m_gameObject = go;
                go.m_components.Add(nc);
                map[c] = nc;
                if (c is Behaviour b)
                {
                    ((Behaviour)nc).m_enabled = b.m_enabled;
                }
            }
            foreach (Transform child in st.m_children)
            {
                if (child.gameObject.m_destroyed)
                {
                    continue;
                }
                GameObject nchild = CloneTree(child.gameObject, map);
                nchild.m_isAsset = false;
                nchild.m_transform.m_parent = t;
                t.m_children.Add(nchild.m_transform);
            }
            return go;
        }

        private static FieldInfo[] GetFields(Type type)
        {
            if (s_fields.TryGetValue(type, out FieldInfo[] cached))
            {
                return cached;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; !(t is null) && !s_bookkeeping.Contains(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
#pragma warning disable SYSLIB0050
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType))
#pragma warning restore SYSLIB0050
                    {
                        list.Add(f);
                    }
                }
            }
            FieldInfo[] result = list.ToArray();
            s_fields[type] = result;
            return result;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in GetFields(src.GetType()))
            {
                if (TryCopy(f.GetValue(src), map, out object copy))
                {
                    f.SetValue(dst, copy);
                }
            }
        }

        private static bool IsSystem(Type t)
        {
            string ns = t.Namespace ?? "";
            return ns == "System" || ns.StartsWith("System.") || ns.StartsWith("Microsoft.");
        }

        private static bool TryCopy(object v, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            if (v is null || v is string)
            {
                return true;
            }
            if (map.TryGetValue(v, out object mapped))
            {
                copy = mapped;
                return true;
            }
            if (v is Object)
            {
                return true;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || t == typeof(decimal))
            {
                return true;
            }
            if (v is Delegate d)
            {
                copy = RemapDelegate(d, map);
                return true;
            }
            if (t.IsArray)
            {
                Array a = (Array)v;
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = na;
                for (int i = 0; i < a.Length; i++)
                {
                    object item = a.GetValue(i);
                    na.SetValue(TryCopy(item, map, out object ci) ? ci : item, i);
                }
                copy = na;
                return true;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                map[v] = nl;
                foreach (object item in (IList)v)
                {
                    nl.Add(TryCopy(item, map, out object ci) ? ci : item);
                }
                copy = nl;
                return true;
            }
            if (t.IsValueType)
            {
                if (!IsSystem(t))
                {
                    CopyFields(v, v, map);   // v is a boxed copy already
                }
                return true;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t))
            {
                object n = CreateInstance(t);
                map[v] = n;
                CopyFields(v, n, map);
                copy = n;
                return true;
            }
            return false;
        }

        private static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate np = part;
                if (!(part.Target is null) && map.TryGetValue(part.Target, out object target))
                {
                    np = Delegate.CreateDelegate(part.GetType(), target, part.Method);
                }
                result = Delegate.Combine(result, np);
            }
            return result;
        }
    }
}
