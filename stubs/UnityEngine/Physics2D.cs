// Stand-in for the Unity engine: Physics2D queries (overlap circle, circle cast), RaycastHit2D and 2D trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 normal { get; set; }
        public Vector2 centroid { get; set; }
        public float distance { get; set; }
    }

    /// <summary>
    /// Queries see enabled CircleCollider2D and BoxCollider2D on live objects whose layer bit is in the mask,
    /// at world positions, boxes axis-aligned. CircleCast sweeps the circle: exact against circles, and
    /// against boxes grown by the radius (corners square). Colliders the circle starts in are hit at
    /// distance 0. Triggers: each frame, pairs of overlapping colliders where one is a trigger and one has
    /// a Rigidbody2D (on its object or a parent) get OnTriggerEnter2D / OnTriggerStay2D / OnTriggerExit2D,
    /// sent to every MonoBehaviour on both objects with the other collider.
    /// </summary>
    public class Physics2D
    {
        public const int AllLayers = -1;
        private static Dictionary<(int, int), (Collider2D, Collider2D)> s_contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        private static List<Collider2D> Colliders(int layerMask)
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (Object o in Engine.FindLive(typeof(Collider2D)))
            {
                Collider2D c = (Collider2D)o;
                if (c.IsLiveCollider && (layerMask & (1 << c.gameObject.layer)) != 0 && (c is CircleCollider2D || c is BoxCollider2D))
                {
                    list.Add(c);
                }
            }
            return list;
        }

        private static bool Overlaps(Collider2D c, Vector2 point, float radius, bool strict)
        {
            Vector2 center = c.WorldCenter;
            float dist;
            float limit;
            if (c is CircleCollider2D circle)
            {
                dist = Vector2.Distance(point, center);
                limit = radius + circle.WorldRadius;
            }
            else
            {
                Vector2 h = ((BoxCollider2D)c).WorldHalfSize;
                Vector2 closest = new Vector2(Mathf.Clamp(point.x, center.x - h.x, center.x + h.x), Mathf.Clamp(point.y, center.y - h.y, center.y + h.y));
                dist = Vector2.Distance(point, closest);
                limit = radius;
            }
            return strict ? dist < limit - 1E-05f : dist <= limit;
        }

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask)
        {
            List<Collider2D> result = new List<Collider2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                if (Overlaps(c, point, radius, false))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance, int layerMask)
        {
            Vector2 d = direction.normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Colliders(layerMask))
            {
                if (Cast(c, origin, radius, d, distance, out RaycastHit2D hit))
                {
                    hits.Add(hit);
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int n = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++)
            {
                results[i] = hits[i];
            }
            return n;
        }

        private static bool Cast(Collider2D c, Vector2 o, float r, Vector2 d, float maxDistance, out RaycastHit2D hit)
        {
            hit = default(RaycastHit2D);
            Vector2 center = c.WorldCenter;
            float t;
            Vector2 normal;
            if (c is CircleCollider2D circle)
            {
                float cr = circle.WorldRadius;
                float R = r + cr;
                Vector2 oc = o - center;
                float cc = oc.sqrMagnitude - R * R;
                if (cc <= 0f)
                {
                    t = 0f;
                    normal = oc.sqrMagnitude > 0f ? oc.normalized : -d;
                }
                else
                {
                    float b = Vector2.Dot(oc, d);
                    float disc = b * b - cc;
                    if (b > 0f || disc < 0f)
                    {
                        return false;
                    }
                    t = -b - (float)Math.Sqrt(disc);
                    normal = (o + d * t - center) / R;
                }
                if (t > maxDistance)
                {
                    return false;
                }
                hit = new RaycastHit2D { collider = c, distance = t, centroid = o + d * t, normal = normal };
            }
            else
            {
                Vector2 h = ((BoxCollider2D)c).WorldHalfSize + new Vector2(r, r);
                Vector2 min = center - h;
                Vector2 max = center + h;
                if (o.x >= min.x && o.x <= max.x && o.y >= min.y && o.y <= max.y)
                {
                    t = 0f;
                    normal = -d;
                }
                else
                {
                    float tEnter = float.NegativeInfinity;
                    float tExit = float.PositiveInfinity;
                    normal = Vector2.zero;
                    if (!Slab(o.x, d.x, min.x, max.x, new Vector2(-1f, 0f), ref tEnter, ref tExit, ref normal)
                        || !Slab(o.y, d.y, min.y, max.y, new Vector2(0f, -1f), ref tEnter, ref tExit, ref normal)
                        || tEnter > tExit || tEnter < 0f)
                    {
                        return false;
                    }
                    t = tEnter;
                }
                if (t > maxDistance)
                {
                    return false;
                }
                hit = new RaycastHit2D { collider = c, distance = t, centroid = o + d * t, normal = normal };
            }
            return true;
        }

        private static bool Slab(float o, float d, float min, float max, Vector2 minNormal, ref float tEnter, ref float tExit, ref Vector2 normal)
        {
            if (Math.Abs(d) < 1E-12f)
            {
                return o >= min && o <= max;
            }
            float t1 = (min - o) / d;
            float t2 = (max - o) / d;
            Vector2 n = minNormal;
            if (t1 > t2)
            {
                float tmp = t1;
                t1 = t2;
                t2 = tmp;
                n = -minNormal;
            }
            if (t1 > tEnter)
            {
                tEnter = t1;
                normal = n;
            }
            tExit = Math.Min(tExit, t2);
            return true;
        }

        internal static void UpdateTriggers()
        {
            List<Collider2D> all = Colliders(AllLayers);
            Dictionary<(int, int), (Collider2D, Collider2D)> now = new Dictionary<(int, int), (Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i];
                    Collider2D b = all[j];
                    // Only colliders on the same GameObject are skipped here; Unity also keeps
                    // apart colliders that share one Rigidbody2D, so a parent and child under a
                    // single body can trigger each other in this stub but not in Unity.
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger))
                    {
                        continue;
                    }
                    if (a.attachedRigidbody is null && b.attachedRigidbody is null)
                    {
                        continue;
                    }
                    if (!Touching(a, b))
                    {
                        continue;
                    }
                    now[(Math.Min(a.m_instanceId, b.m_instanceId), Math.Max(a.m_instanceId, b.m_instanceId))] = (a, b);
                }
            }
            Dictionary<(int, int), (Collider2D, Collider2D)> before = s_contacts;
            s_contacts = now;
            foreach (KeyValuePair<(int, int), (Collider2D, Collider2D)> pair in before)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Send(pair.Value, "OnTriggerExit2D");
                }
            }
            foreach (KeyValuePair<(int, int), (Collider2D, Collider2D)> pair in now)
            {
                Send(pair.Value, before.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            }
        }

        private static bool Touching(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca)
            {
                return Overlaps(b, ca.WorldCenter, ca.WorldRadius, true);
            }
            if (b is CircleCollider2D cb)
            {
                return Overlaps(a, cb.WorldCenter, cb.WorldRadius, true);
            }
            Vector2 pa = a.WorldCenter;
            Vector2 pb = b.WorldCenter;
            Vector2 ha = ((BoxCollider2D)a).WorldHalfSize;
            Vector2 hb = ((BoxCollider2D)b).WorldHalfSize;
            return Math.Abs(pa.x - pb.x) < ha.x + hb.x && Math.Abs(pa.y - pb.y) < ha.y + hb.y;
        }

        private static void Send((Collider2D, Collider2D) pair, string message)
        {
            SendTo(pair.Item1, pair.Item2, message);
            SendTo(pair.Item2, pair.Item1, message);
        }

        private static void SendTo(Collider2D self, Collider2D other, string message)
        {
            if (self.m_destroyed || self.gameObject is null || self.gameObject.m_destroyed)
            {
                return;
            }
            foreach (Component c in self.gameObject.m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    Engine.Call(mb, message, other);
                }
            }
        }

        internal static void Reset() => s_contacts = new Dictionary<(int, int), (Collider2D, Collider2D)>();
    }
}
