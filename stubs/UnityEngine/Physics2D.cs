// Stand-in for Unity's 2D physics: bodies move by velocity and gravity, colliders are world-space shapes for queries and enter/exit messages; no collision response.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's 2D physics: Simulate steps each live Rigidbody2D by gravity and velocity,
    /// then builds a cached world shape for each enabled collider and tests every pair in which at
    /// least one collider has a body. It compares the overlapping pairs with the contact table kept
    /// from the previous step, then sends exit messages followed by enter messages through
    /// SendMessage to the collider's object and its body's object. OverlapPoint, OverlapCircle and
    /// Raycast filter live colliders by layer mask and test the same cached shapes.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    /// <summary>The Inspector's "Constraints" of a Rigidbody2D: axes the simulation does not move it along.</summary>
    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public class Rigidbody2D : Component
    {
        [NonSerialized] Vector2 m_Velocity;
        [NonSerialized] float m_AngularVelocity;
        [SerializeField] float m_GravityScale = 1f;
        [SerializeField] float m_Mass = 1f;
        [SerializeField] bool m_IsKinematic;
        [SerializeField] bool m_FixedAngle;
        [SerializeField] RigidbodyConstraints2D m_Constraints;

        public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }

        /// Degrees per second.
        public float angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; } }

        public float gravityScale { get { return m_GravityScale; } set { m_GravityScale = value; } }
        public float mass { get { return m_Mass; } set { m_Mass = Mathf.Max(0.0001f, value); } }
        public bool isKinematic { get { return m_IsKinematic; } set { m_IsKinematic = value; } }
        public bool fixedAngle { get { return m_FixedAngle; } set { m_FixedAngle = value; } }
        public RigidbodyConstraints2D constraints { get { return m_Constraints; } set { m_Constraints = value; } }

        public Vector2 position
        {
            get { return transform.position; }
            set { Vector3 p = transform.position; transform.position = new Vector3(value.x, value.y, p.z); }
        }

        /// The z euler angle in degrees.
        public float rotation
        {
            get { return transform.eulerAngles.z; }
            set { Vector3 e = transform.eulerAngles; transform.eulerAngles = new Vector3(e.x, e.y, value); }
        }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // In Force mode the velocity changes at once by force times Time.fixedDeltaTime over
            // mass. For example, force (10, 0) with mass 2 and a fixed step of 0.02 adds 0.1 to x.
            // Unity instead gathers forces and applies them in the next physics step, so a
            // velocity read right after the call is still unchanged there.
            float step = mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f;
            m_Velocity = m_Velocity + force * (step / Mathf.Max(0.0001f, m_Mass));
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            float a = rotation * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
            AddForce(new Vector2(relativeForce.x * c - relativeForce.y * s, relativeForce.x * s + relativeForce.y * c), mode);
        }

        public void Sleep()
        {
            m_Velocity = Vector2.zero;
            m_AngularVelocity = 0f;
        }

        internal void Step(float dt)
        {
            if (m_IsKinematic) return;
            m_Velocity = m_Velocity + Physics2D.gravity * (m_GravityScale * dt);
            // A frozen axis keeps its position: the solver takes the velocity along it away.
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionX) != 0) m_Velocity.x = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezePositionY) != 0) m_Velocity.y = 0f;
            if ((m_Constraints & RigidbodyConstraints2D.FreezeRotation) != 0) m_AngularVelocity = 0f;
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                Transform t = transform;
                Vector3 p = t.position;
                t.position = new Vector3(p.x + m_Velocity.x * dt, p.y + m_Velocity.y * dt, p.z);
            }
            if (!m_FixedAngle && m_AngularVelocity != 0f)
            {
                Quaternion q = Quaternion.AngleAxis(m_AngularVelocity * dt, Vector3.forward) * transform.rotation;
                float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
                transform.rotation = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        [SerializeField] Vector2 m_Offset;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }
        public Vector2 offset { get { return m_Offset; } set { m_Offset = value; } }

        /// The Rigidbody2D on this object or its nearest parent.
        public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

        // The world shape, rebuilt when the pose or the shape's data changed.
        [NonSerialized] Shape2D m_Shape;
        [NonSerialized] Vector3 m_ShapePos, m_ShapeScale;
        [NonSerialized] Quaternion m_ShapeRot;
        [NonSerialized] Vector2 m_ShapeOffset;
        [NonSerialized] object m_ShapeData;
        [NonSerialized] Vector2 m_ShapeSize;

        internal Shape2D WorldShape()
        {
            Transform t = transform;
            Vector3 pos = t.position, scale = t.lossyScale;
            Quaternion rot = t.rotation;
            object data = ShapeData(out Vector2 size);
            if (m_Shape != null && pos.Equals(m_ShapePos) && scale.Equals(m_ShapeScale) && rot.Equals(m_ShapeRot)
                && m_Offset.Equals(m_ShapeOffset) && ReferenceEquals(data, m_ShapeData) && size.Equals(m_ShapeSize))
                return m_Shape;
            m_ShapePos = pos; m_ShapeScale = scale; m_ShapeRot = rot; m_ShapeOffset = m_Offset; m_ShapeData = data; m_ShapeSize = size;
            m_Shape = BuildShape(pos, rot, scale);
            return m_Shape;
        }

        // What the shape is made of (points array and a size), for the cache check.
        internal virtual object ShapeData(out Vector2 size) { size = Vector2.zero; return null; }

        internal virtual Shape2D BuildShape(Vector3 pos, Quaternion rot, Vector3 scale) { return null; }

        internal Shape2D PolygonShape(Vector2[] local, bool closed, Vector3 pos, Quaternion rot, Vector3 scale)
        {
            var pts = new Vector2[local.Length];
            for (int i = 0; i < local.Length; i++)
            {
                Vector2 p = local[i] + m_Offset;
                pts[i] = pos + rot * new Vector3(p.x * scale.x, p.y * scale.y, 0f);
            }
            return Shape2D.Polygon(pts, closed);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        internal override object ShapeData(out Vector2 size) { size = m_Size; return null; }

        internal override Shape2D BuildShape(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            float hx = m_Size.x * 0.5f, hy = m_Size.y * 0.5f;
            var corners = new[] { new Vector2(-hx, -hy), new Vector2(hx, -hy), new Vector2(hx, hy), new Vector2(-hx, hy) };
            return PolygonShape(corners, true, pos, rot, scale);
        }
    }

    public class CircleCollider2D : Collider2D
    {
        [SerializeField] float m_Radius = 0.5f;

        public float radius { get { return m_Radius; } set { m_Radius = value; } }

        internal override object ShapeData(out Vector2 size) { size = new Vector2(m_Radius, 0f); return null; }

        internal override Shape2D BuildShape(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            Vector2 o = offset;
            Vector2 centre = pos + rot * new Vector3(o.x * scale.x, o.y * scale.y, 0f);
            return Shape2D.Circle(centre, m_Radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y)));
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] Vector2[] m_Points =
        {
            new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f)
        };

        public Vector2[] points { get { return m_Points; } set { m_Points = value ?? new Vector2[0]; } }

        internal override object ShapeData(out Vector2 size) { size = new Vector2(m_Points.Length, 0f); return m_Points; }

        internal override Shape2D BuildShape(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            return PolygonShape(m_Points, true, pos, rot, scale);
        }
    }

    /// A polyline with no inside.
    public class EdgeCollider2D : Collider2D
    {
        [SerializeField] Vector2[] m_Points = { new Vector2(-0.5f, 0f), new Vector2(0.5f, 0f) };

        public Vector2[] points { get { return m_Points; } set { m_Points = value ?? new Vector2[0]; } }

        internal override object ShapeData(out Vector2 size) { size = new Vector2(m_Points.Length, 0f); return m_Points; }

        internal override Shape2D BuildShape(Vector3 pos, Quaternion rot, Vector3 scale)
        {
            return PolygonShape(m_Points, false, pos, rot, scale);
        }
    }

    /// <summary>
    /// The joint classes have empty bodies here. In Unity a joint has properties such as
    /// connectedBody and constrains its bodies on each step; these joints expose nothing, and
    /// Simulate never moves a body because of them.
    /// </summary>
    public class Joint2D : Behaviour { }

    public class AnchoredJoint2D : Joint2D { }

    public class HingeJoint2D : AnchoredJoint2D { }

    /// <summary>
    /// Unlike Unity's Collision2D, this one has no contacts, contactCount, otherCollider or
    /// otherRigidbody. It carries only the other collider, that collider's body and a relative
    /// velocity.
    /// </summary>
    public class Collision2D
    {
        internal Collider2D m_Collider;
        internal Rigidbody2D m_Rigidbody;
        internal Vector2 m_RelativeVelocity;

        public Collider2D collider { get { return m_Collider; } }
        public Rigidbody2D rigidbody { get { return m_Rigidbody; } }
        public GameObject gameObject { get { return m_Collider == null ? null : m_Collider.gameObject; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Vector2 relativeVelocity { get { return m_RelativeVelocity; } }
    }

    /// <summary>
    /// Unity's RaycastHit2D also has fraction and centroid; this one has neither.
    /// </summary>
    public struct RaycastHit2D
    {
        internal Collider2D m_Collider;
        internal float m_Distance;
        internal Vector2 m_Point;
        internal Vector2 m_Normal;

        public Collider2D collider { get { return m_Collider; } }
        public float distance { get { return m_Distance; } }
        public Vector2 point { get { return m_Point; } }
        public Vector2 normal { get { return m_Normal; } }
        public Transform transform { get { return m_Collider == null ? null : m_Collider.transform; } }
        public Rigidbody2D rigidbody { get { return m_Collider == null ? null : m_Collider.attachedRigidbody; } }

        public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
    }

    public static class Physics2D
    {
        static readonly Vector2 DefaultGravity = new Vector2(0f, -9.81f);

        static Vector2 s_Gravity = DefaultGravity;

        public static Vector2 gravity { get { return s_Gravity; } set { s_Gravity = value; } }

        // Pairs overlapping after the last step, and whether each began as a trigger contact.
        static Dictionary<Pair, Contact> contacts = new Dictionary<Pair, Contact>();

        // Contacts of colliders disabled since the last step: they end there, so a collider enabled
        // again while it overlaps begins a new contact (enter again), as in Unity.
        static List<Contact> endedByDisable = new List<Contact>();

        internal static void ResetState()
        {
            s_Gravity = DefaultGravity;
            contacts = new Dictionary<Pair, Contact>();
            endedByDisable = new List<Contact>();
        }

        internal static void EndContacts(Collider2D c)
        {
            foreach (var kv in new List<KeyValuePair<Pair, Contact>>(contacts))
                if (ReferenceEquals(kv.Value.A, c) || ReferenceEquals(kv.Value.B, c)) { contacts.Remove(kv.Key); endedByDisable.Add(kv.Value); }
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            foreach (Collider2D c in Candidates(layerMask))
            {
                Shape2D s = c.WorldShape();
                if (s != null && s.BoundsOverlap(point, point) && s.Contains(point)) return c;
            }
            return null;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            Vector2 r = new Vector2(radius, radius);
            foreach (Collider2D c in Candidates(layerMask))
            {
                Shape2D s = c.WorldShape();
                if (s != null && s.BoundsOverlap(point - r, point + r) && s.OverlapsCircle(point, radius)) return c;
            }
            return null;
        }

        /// The nearest hit along the ray; a ray that starts inside a shape hits it at distance 0.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var best = new RaycastHit2D();
            if (direction.sqrMagnitude < 1e-12f) return best;
            Vector2 dir = direction.normalized;
            if (float.IsInfinity(distance) || distance > 1e7f) distance = 1e7f;
            Vector2 end = origin + dir * distance;
            Vector2 min = new Vector2(Math.Min(origin.x, end.x), Math.Min(origin.y, end.y));
            Vector2 max = new Vector2(Math.Max(origin.x, end.x), Math.Max(origin.y, end.y));
            float bestT = float.PositiveInfinity;
            foreach (Collider2D c in Candidates(layerMask))
            {
                Shape2D s = c.WorldShape();
                if (s == null || !s.BoundsOverlap(min, max)) continue;
                if (s.Raycast(origin, dir, distance, out float t, out Vector2 normal) && t < bestT)
                {
                    bestT = t;
                    best.m_Collider = c;
                    best.m_Distance = t;
                    best.m_Point = origin + dir * t;
                    best.m_Normal = normal;
                }
            }
            return best;
        }

        static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            foreach (Collider2D c in EngineLoop.Live<Collider2D>())
                if (c.enabled && ((1 << c.gameObject.layer) & layerMask) != 0)
                    yield return c;
        }

        /// One fixed step: move the bodies, then send enter/exit messages for pairs that began or ended to overlap.
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in new List<Rigidbody2D>(EngineLoop.Live<Rigidbody2D>()))
                if (rb != null) rb.Step(dt);

            // Colliders with a body first, so each pair is looked at once and body-less pairs never.
            var withBody = new List<Entry>();
            var without = new List<Entry>();
            foreach (Collider2D c in EngineLoop.Live<Collider2D>())
            {
                if (!c.enabled) continue;
                Shape2D s = c.WorldShape();
                if (s == null) continue;
                var e = new Entry { Collider = c, Shape = s, Body = c.attachedRigidbody };
                if (e.Body != null) withBody.Add(e); else without.Add(e);
            }
            var all = new List<Entry>(withBody);
            all.AddRange(without);

            var now = new Dictionary<Pair, Contact>();
            var began = new List<Contact>();
            for (int i = 0; i < withBody.Count; i++)
            {
                Entry a = all[i];
                for (int j = i + 1; j < all.Count; j++)
                {
                    Entry b = all[j];
                    if (ReferenceEquals(a.Body, b.Body)) continue;
                    bool trigger = a.Collider.isTrigger || b.Collider.isTrigger;
                    // As in Unity, a solid contact needs at least one dynamic (non-kinematic) body.
                    if (!trigger && !IsDynamic(a.Body) && !IsDynamic(b.Body)) continue;
                    if (!a.Shape.BoundsOverlap(b.Shape.Min, b.Shape.Max) || !a.Shape.Overlaps(b.Shape)) continue;
                    var key = new Pair(a.Collider, b.Collider);
                    if (contacts.TryGetValue(key, out Contact old))
                    {
                        now[key] = old;
                    }
                    else
                    {
                        var contact = new Contact { A = a.Collider, B = b.Collider, BodyA = a.Body, BodyB = b.Body, Trigger = trigger };
                        now[key] = contact;
                        began.Add(contact);
                    }
                }
            }

            var ended = endedByDisable;
            endedByDisable = new List<Contact>();
            foreach (var kv in contacts)
                if (!now.ContainsKey(kv.Key)) ended.Add(kv.Value);
            contacts = now;

            // Only enter and exit messages are sent here. Unity also sends OnTriggerStay2D and
            // OnCollisionStay2D on each step for pairs that keep overlapping, which this stub
            // never does.
            foreach (Contact c in ended) Send(c, false);
            foreach (Contact c in began) Send(c, true);
        }

        static bool IsDynamic(Rigidbody2D rb) { return rb != null && !rb.isKinematic; }

        static void Send(Contact c, bool enter)
        {
            string name = c.Trigger ? (enter ? "OnTriggerEnter2D" : "OnTriggerExit2D") : (enter ? "OnCollisionEnter2D" : "OnCollisionExit2D");
            SendTo(c.A, c.BodyA, c.B, c.BodyB, c.Trigger, name);
            SendTo(c.B, c.BodyB, c.A, c.BodyA, c.Trigger, name);
        }

        // Sends the message to self's object and to its body's object when that is another one.
        static void SendTo(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, bool trigger, string name)
        {
            if (self == null) return;
            object arg = other;
            if (!trigger)
            {
                Vector2 v1 = selfBody != null ? selfBody.velocity : Vector2.zero;
                Vector2 v2 = otherBody != null ? otherBody.velocity : Vector2.zero;
                arg = new Collision2D { m_Collider = other, m_Rigidbody = otherBody, m_RelativeVelocity = v2 - v1 };
            }
            GameObject go = self.gameObject;
            GameObject bodyGo = selfBody != null ? selfBody.gameObject : null;
            if (go != null && go.activeInHierarchy) go.SendMessage(name, arg);
            if (bodyGo != null && bodyGo != go && bodyGo.activeInHierarchy) bodyGo.SendMessage(name, arg);
        }

        struct Entry
        {
            public Collider2D Collider;
            public Shape2D Shape;
            public Rigidbody2D Body;
        }

        sealed class Contact
        {
            public Collider2D A, B;
            public Rigidbody2D BodyA, BodyB;
            public bool Trigger;
        }

        // An unordered pair of colliders, compared by reference.
        readonly struct Pair : IEquatable<Pair>
        {
            readonly Collider2D a, b;

            public Pair(Collider2D a, Collider2D b) { this.a = a; this.b = b; }

            public bool Equals(Pair o)
            {
                return (ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b)) || (ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a));
            }

            public override bool Equals(object obj) { return obj is Pair p && Equals(p); }

            public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
        }
    }

    /// A collider's shape in world space: a circle, a closed polygon or an open polyline.
    internal sealed class Shape2D
    {
        public bool IsCircle;
        public bool Closed;
        public Vector2 Centre;
        public float Radius;
        public Vector2[] Points;
        public Vector2 Min, Max;

        public static Shape2D Circle(Vector2 centre, float radius)
        {
            var r = new Vector2(radius, radius);
            return new Shape2D { IsCircle = true, Closed = true, Centre = centre, Radius = radius, Min = centre - r, Max = centre + r };
        }

        public static Shape2D Polygon(Vector2[] pts, bool closed)
        {
            var s = new Shape2D { Closed = closed, Points = pts };
            if (pts.Length == 0) { s.Min = new Vector2(1f, 1f); s.Max = new Vector2(-1f, -1f); return s; }
            s.Min = s.Max = pts[0];
            foreach (Vector2 p in pts)
            {
                s.Min = new Vector2(Math.Min(s.Min.x, p.x), Math.Min(s.Min.y, p.y));
                s.Max = new Vector2(Math.Max(s.Max.x, p.x), Math.Max(s.Max.y, p.y));
            }
            return s;
        }

        int SegmentCount { get { return Points.Length < 2 ? 0 : (Closed ? Points.Length : Points.Length - 1); } }

        void Segment(int i, out Vector2 a, out Vector2 b)
        {
            a = Points[i];
            b = Points[(i + 1) % Points.Length];
        }

        public bool BoundsOverlap(Vector2 min, Vector2 max)
        {
            return Min.x <= max.x && Max.x >= min.x && Min.y <= max.y && Max.y >= min.y;
        }

        /// Inside a circle or a closed polygon (even-odd rule); a polyline has no inside.
        public bool Contains(Vector2 q)
        {
            if (IsCircle) return (q - Centre).sqrMagnitude <= Radius * Radius;
            if (!Closed || Points.Length < 3) return false;
            bool inside = false;
            for (int i = 0, j = Points.Length - 1; i < Points.Length; j = i++)
            {
                Vector2 pi = Points[i], pj = Points[j];
                if ((pi.y > q.y) != (pj.y > q.y) && q.x < (pj.x - pi.x) * (q.y - pi.y) / (pj.y - pi.y) + pi.x)
                    inside = !inside;
            }
            return inside;
        }

        public bool OverlapsCircle(Vector2 c, float r)
        {
            if (IsCircle)
            {
                float rr = Radius + r;
                return (c - Centre).sqrMagnitude <= rr * rr;
            }
            if (Contains(c)) return true;
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment(i, out Vector2 a, out Vector2 b);
                if (SqrDistanceToSegment(c, a, b) <= r * r) return true;
            }
            return Points.Length == 1 && (Points[0] - c).sqrMagnitude <= r * r;
        }

        public bool Overlaps(Shape2D o)
        {
            if (IsCircle) return o.OverlapsCircle(Centre, Radius);
            if (o.IsCircle) return OverlapsCircle(o.Centre, o.Radius);
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment(i, out Vector2 a, out Vector2 b);
                for (int j = 0; j < o.SegmentCount; j++)
                {
                    o.Segment(j, out Vector2 c, out Vector2 d);
                    if (SegmentsIntersect(a, b, c, d)) return true;
                }
            }
            if (Points.Length > 0 && o.Contains(Points[0])) return true;
            if (o.Points.Length > 0 && Contains(o.Points[0])) return true;
            return false;
        }

        /// The nearest hit within maxDistance along a unit direction.
        public bool Raycast(Vector2 origin, Vector2 dir, float maxDistance, out float distance, out Vector2 normal)
        {
            distance = 0f;
            normal = -dir;
            if (Contains(origin)) return true;
            if (IsCircle)
            {
                Vector2 m = origin - Centre;
                float b = Vector2.Dot(m, dir);
                float disc = b * b - (m.sqrMagnitude - Radius * Radius);
                if (disc < 0f) return false;
                float t = -b - Mathf.Sqrt(disc);
                if (t < 0f || t > maxDistance) return false;
                distance = t;
                normal = (origin + dir * t - Centre).normalized;
                return true;
            }
            bool hit = false;
            float best = maxDistance;
            for (int i = 0; i < SegmentCount; i++)
            {
                Segment(i, out Vector2 a, out Vector2 b);
                Vector2 s = b - a;
                float denom = Cross(dir, s);
                if (Math.Abs(denom) < 1e-12f) continue;
                Vector2 ao = a - origin;
                float t = Cross(ao, s) / denom;
                float u = Cross(ao, dir) / denom;
                if (t < 0f || t > best || u < 0f || u > 1f) continue;
                hit = true;
                best = t;
                Vector2 n = new Vector2(-s.y, s.x).normalized;
                normal = Vector2.Dot(n, dir) > 0f ? -n : n;
            }
            distance = best;
            return hit;
        }

        static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        static float Orient(Vector2 o, Vector2 a, Vector2 b) { return Cross(a - o, b - o); }

        static bool OnSegment(Vector2 a, Vector2 b, Vector2 p)
        {
            return Math.Min(a.x, b.x) <= p.x && p.x <= Math.Max(a.x, b.x) && Math.Min(a.y, b.y) <= p.y && p.y <= Math.Max(a.y, b.y);
        }

        static bool SegmentsIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Orient(c, d, a), d2 = Orient(c, d, b), d3 = Orient(a, b, c), d4 = Orient(a, b, d);
            if (((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f))) return true;
            return (d1 == 0f && OnSegment(c, d, a)) || (d2 == 0f && OnSegment(c, d, b))
                || (d3 == 0f && OnSegment(a, b, c)) || (d4 == 0f && OnSegment(a, b, d));
        }

        static float SqrDistanceToSegment(Vector2 p, Vector2 a, Vector2 b)
        {
            Vector2 ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / len) : 0f;
            return (a + ab * t - p).sqrMagnitude;
        }
    }
}
