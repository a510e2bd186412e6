// Stand-in for the Unity engine: Collider2D, CircleCollider2D, BoxCollider2D and Rigidbody2D (shapes only, no dynamics).
namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset = Vector2.zero;

        /// <summary>Enabled, on a live object: takes part in queries and trigger checks.</summary>
        internal bool IsLiveCollider => !m_destroyed && m_enabled && !(m_gameObject is null) && m_gameObject.IsLive;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        internal Vector2 WorldCenter
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
            }
        }
    }

    /// <summary>World radius = radius * the larger of |lossyScale.x| and |lossyScale.y|.</summary>
    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }
    }

    /// <summary>Treated as axis-aligned (rotation ignored); world size = size * |lossyScale|.</summary>
    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 WorldHalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(size.x * s.x) / 2f, Mathf.Abs(size.y * s.y) / 2f);
            }
        }
    }

    public sealed class Rigidbody2D : Component
    {
    }
}
