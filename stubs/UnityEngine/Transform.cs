// Stand-in for the Unity engine: Transform (hierarchy, local/world position, scale; a rotation is kept, not applied) and RectTransform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// World point = parent.TransformPoint(localPosition), where
    /// TransformPoint(p) = position + lossyScale * p (component-wise scale).
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();
        internal Vector3 m_localPosition = Vector3.zero;
        internal Quaternion m_localRotation = Quaternion.identity;
        internal Vector3 m_localScale = Vector3.one;

        internal void CopyInto(Transform other)
        {
            other.m_parent = m_parent;
            other.m_children.AddRange(m_children);
            other.m_localPosition = m_localPosition;
            other.m_localRotation = m_localRotation;
            other.m_localScale = m_localScale;
            if (!(m_parent is null))
            {
                int i = m_parent.m_children.IndexOf(this);
                m_parent.m_children[i] = other;
            }
            foreach (Transform c in m_children)
            {
                c.m_parent = other;
            }
        }

        public Transform parent { get => m_parent; set => SetParent(value, true); }

        public Transform root
        {
            get
            {
                Transform t = this;
                while (!(t.m_parent is null))
                {
                    t = t.m_parent;
                }
                return t;
            }
        }

        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t.m_children)
                {
                    if (c.gameObject.name == part)
                    {
                        found = c;
                        break;
                    }
                }
                if (found is null)
                {
                    return null;
                }
                t = found;
            }
            return t;
        }

        public bool IsChildOf(Transform other)
        {
            for (Transform t = this; !(t is null); t = t.m_parent)
            {
                if (ReferenceEquals(t, other))
                {
                    return true;
                }
            }
            return false;
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, m_parent) || m_destroyed)
            {
                return;
            }
            if (!(p is null) && p.IsChildOf(this))
            {
                Debug.LogError("SetParent: cannot parent a transform under its own child");
                return;
            }
            Vector3 worldPos = position;
            Vector3 worldScale = lossyScale;
            GameObject oldRoot = root.gameObject;
            if (!(m_parent is null))
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = p;
            GameObject go = gameObject;
            if (p is null)
            {
                go.m_scene = oldRoot.m_scene;
                go.m_isAsset = oldRoot.m_isAsset;
            }
            else
            {
                p.m_children.Add(this);
            }
            // Only world position and scale are kept here. With worldPositionStays, Unity also
            // keeps world rotation, while this stub leaves the local rotation unchanged.
            if (worldPositionStays)
            {
                position = worldPos;
                Vector3 ps = p is null ? Vector3.one : p.lossyScale;
                m_localScale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
            }
            Engine.RefreshActivation(go, true);
        }

        private static float Div(float a, float b) => b == 0f ? 0f : a / b;
        public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
        public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
        public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
        public Vector3 lossyScale => m_parent is null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

        public Vector3 position
        {
            get { return m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition); }
            set { m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value); }
        }

        public Vector3 TransformPoint(Vector3 p) => position + Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = p - position;
            Vector3 s = lossyScale;
            return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
        }
    }

    /// <summary>
    /// This stub adds no members, unlike Unity's RectTransform, which has rect, anchors, pivot and
    /// sizeDelta.
    /// </summary>
    public sealed class RectTransform : Transform
    {
    }
}
