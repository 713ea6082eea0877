// Stand-in for UnityEngine.Physics2D (Unity engine): plain 2D queries against the live colliders of the masked
// layers, and the physics step (body motion, then trigger and collision messages). No solver.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        internal const float Epsilon = 1e-5f;

        private static HashSet<(int, int)> s_Contacts = new HashSet<(int, int)>();

        // Unity's default gravity (Project Settings), which the game does not change.
        public static Vector2 gravity
        {
            get { return new Vector2(0f, -9.81f); }
        }

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Hook()
        {
            Engine.PhysicsStep += Step;
            Engine.ResetWorld += () => s_Contacts.Clear();
        }

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results,
            float distance, int layerMask)
        {
            float len = direction.magnitude;
            Vector2 d = len > 0f ? direction / len : Vector2.zero;
            float reach = len > 0f ? Math.Max(distance, 0f) : 0f;
            var hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Candidates(layerMask))
            {
                Vector2 closest;
                float t;
                if (c.DistanceTo(origin, out closest) < radius) t = 0f;
                else if (reach > 0f)
                {
                    t = c.CircleCast(origin, d, radius);
                    if (!(t <= reach)) continue;
                }
                else continue;
                Vector2 centroid = origin + d * t;
                float gap = c.DistanceTo(centroid, out closest);
                Vector2 normal = gap > Epsilon ? (centroid - closest) / gap : c.FallbackNormal(centroid, d);
                hits.Add(new RaycastHit2D(c, closest, normal, centroid, t));
            }
            return Fill(hits.OrderBy(h => h.distance), results);
        }

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask)
        {
            var found = new List<KeyValuePair<float, Collider2D>>();
            foreach (Collider2D c in Candidates(layerMask))
            {
                Vector2 closest;
                float dist = c.DistanceTo(point, out closest);
                if (dist < radius) found.Add(new KeyValuePair<float, Collider2D>(dist, c));
            }
            return Fill(found.OrderBy(p => p.Key).Select(p => p.Value), results);
        }

        private static int Fill<T>(IEnumerable<T> sorted, T[] results)
        {
            int n = 0;
            foreach (T item in sorted)
            {
                if (n >= results.Length) break;
                results[n++] = item;
            }
            return n;
        }

        private static IEnumerable<Collider2D> Candidates(int layerMask)
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.IsLive());
        }

        // The physics step: bodies move, then every collider on a simulated body is checked against the other
        // live colliders. A pair with a trigger sends OnTriggerEnter2D when it starts to overlap; a solid pair with a
        // dynamic body sends OnCollisionEnter2D on its first step and OnCollisionStay2D on the following ones.
        private static void Step(float dt)
        {
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.simulated) body.Step(dt);

            var colliders = new List<Collider2D>();
            var bodies = new List<Rigidbody2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                Rigidbody2D body;
                if (!c.IsLive(out body)) continue;
                colliders.Add(c);
                bodies.Add(body);
            }
            int n = colliders.Count;
            var min = new Vector2[n];
            var max = new Vector2[n];
            for (int i = 0; i < n; i++) colliders[i].WorldAabb(out min[i], out max[i]);

            var now = new HashSet<(int, int)>();
            var events = new List<(int, int, bool, bool)>();
            for (int i = 0; i < n; i++)
            {
                if (bodies[i] == null) continue;
                for (int j = 0; j < n; j++)
                {
                    if (j == i || ReferenceEquals(bodies[i], bodies[j]) || (bodies[j] != null && j < i)) continue;
                    bool trigger = colliders[i].isTrigger || colliders[j].isTrigger;
                    if (!trigger && bodies[i].isKinematic && (bodies[j] == null || bodies[j].isKinematic)) continue;
                    if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y) continue;
                    if (!Overlaps(colliders[i], colliders[j])) continue;
                    int a = colliders[i].GetInstanceID(), b = colliders[j].GetInstanceID();
                    var key = a < b ? (a, b) : (b, a);
                    if (!now.Add(key)) continue;
                    bool enter = !s_Contacts.Contains(key);
                    // After its enter, a trigger pair that stays in contact sends nothing. No pair
                    // sends an exit message when it separates. Unity also sends OnTriggerStay2D,
                    // OnTriggerExit2D and OnCollisionExit2D.
                    if (enter || !trigger) events.Add((i, j, trigger, enter));
                }
            }
            s_Contacts = now;

            foreach (var (i, j, trigger, enter) in events)
            {
                Send(colliders[i], bodies[i], colliders[j], bodies[j], trigger, enter);
                Send(colliders[j], bodies[j], colliders[i], bodies[i], trigger, enter);
            }
        }

        // Unity sends the message to the collider's object and, when different, to its body's object.
        private static void Send(Collider2D self, Rigidbody2D selfBody, Collider2D other, Rigidbody2D otherBody, bool trigger, bool enter)
        {
            if (self == null || other == null) return;
            string message = trigger ? "OnTriggerEnter2D" : enter ? "OnCollisionEnter2D" : "OnCollisionStay2D";
            object arg = trigger ? (object)other : new Collision2D(other, otherBody);
            self.gameObject.SendMessage(message, arg);
            if (selfBody != null && selfBody.gameObject != self.gameObject && other != null) selfBody.gameObject.SendMessage(message, arg);
        }

        internal static bool Overlaps(Collider2D a, Collider2D b)
        {
            Vector2 closest;
            if (b is CircleCollider2D cb) return a.DistanceTo(cb.WorldCenter, out closest) < cb.WorldRadius;
            if (a is CircleCollider2D ca) return b.DistanceTo(ca.WorldCenter, out closest) < ca.WorldRadius;
            var ea = a as EdgeCollider2D;
            var eb = b as EdgeCollider2D;
            // Here two edge colliders overlap when any of their segments cross or touch. Unity's
            // Box2D physics gives no contact between two edge colliders.
            if (ea != null && eb != null)
            {
                Vector2[] p = ea.WorldPoints(), q = eb.WorldPoints();
                for (int i = 0; i + 1 < p.Length; i++)
                    for (int j = 0; j + 1 < q.Length; j++)
                        if (SegmentsIntersect(p[i], p[i + 1], q[j], q[j + 1])) return true;
                return false;
            }
            Vector2 amin, amax, bmin, bmax;
            a.WorldAabb(out amin, out amax);
            b.WorldAabb(out bmin, out bmax);
            if (ea == null && eb == null) return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y;
            Vector2[] w = (ea ?? eb).WorldPoints();
            Vector2 min = ea != null ? bmin : amin, max = ea != null ? bmax : amax;
            for (int i = 0; i + 1 < w.Length; i++)
                if (SegmentBox(w[i], w[i + 1], min, max)) return true;
            return false;
        }

        private static float Cross(Vector2 a, Vector2 b) { return a.x * b.y - a.y * b.x; }

        // First t >= 0 at which o + d*t (d a unit vector) is within R of c; +Infinity when never.
        internal static float RayCircle(Vector2 o, Vector2 d, Vector2 c, float R)
        {
            Vector2 m = o - c;
            float b = Vector2.Dot(m, d);
            float k = Vector2.Dot(m, m) - R * R;
            if (k >= 0f && b >= 0f) return float.PositiveInfinity;
            float disc = b * b - k;
            if (disc < 0f) return float.PositiveInfinity;
            return Math.Max(-b - (float)Math.Sqrt(disc), 0f);
        }

        // First t >= 0 at which o + d*t enters the axis-aligned box; +Infinity when never.
        internal static float RayBox(Vector2 o, Vector2 d, Vector2 min, Vector2 max)
        {
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int axis = 0; axis < 2; axis++)
            {
                float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                if (Math.Abs(da) < 1e-12f)
                {
                    if (oa < lo || oa > hi) return float.PositiveInfinity;
                    continue;
                }
                float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            if (enter > exit || exit <= 0f) return float.PositiveInfinity;
            return Math.Max(enter, 0f);
        }

        // A circle of radius r swept from o along d against a box: the ray against the box grown by r (two slabs
        // and four corner circles).
        internal static float SweepBox(Vector2 o, Vector2 d, float r, Vector2 min, Vector2 max)
        {
            float t = Math.Min(RayBox(o, d, new Vector2(min.x - r, min.y), new Vector2(max.x + r, max.y)),
                RayBox(o, d, new Vector2(min.x, min.y - r), new Vector2(max.x, max.y + r)));
            t = Math.Min(t, Math.Min(RayCircle(o, d, min, r), RayCircle(o, d, max, r)));
            return Math.Min(t, Math.Min(RayCircle(o, d, new Vector2(min.x, max.y), r), RayCircle(o, d, new Vector2(max.x, min.y), r)));
        }

        // A circle of radius r swept from o along d against the segment ab: the ray against the capsule around it.
        internal static float SweepSegment(Vector2 o, Vector2 d, float r, Vector2 a, Vector2 b)
        {
            float t = Math.Min(RayCircle(o, d, a, r), RayCircle(o, d, b, r));
            Vector2 ab = b - a;
            float len = ab.magnitude;
            if (len <= Epsilon) return t;
            Vector2 u = ab / len, n = new Vector2(-u.y, u.x), rel = o - a;
            Vector2 localO = new Vector2(Vector2.Dot(rel, u), Vector2.Dot(rel, n));
            Vector2 localD = new Vector2(Vector2.Dot(d, u), Vector2.Dot(d, n));
            return Math.Min(t, RayBox(localO, localD, new Vector2(0f, -r), new Vector2(len, r)));
        }

        internal static float SegmentDistance(Vector2 p, Vector2 a, Vector2 b, out Vector2 closest)
        {
            Vector2 ab = b - a;
            float l2 = Vector2.Dot(ab, ab);
            float t = l2 > 0f ? Mathf.Clamp01(Vector2.Dot(p - a, ab) / l2) : 0f;
            closest = a + ab * t;
            return (p - closest).magnitude;
        }

        internal static bool SegmentsIntersect(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float d1 = Cross(d - c, a - c), d2 = Cross(d - c, b - c);
            float d3 = Cross(b - a, c - a), d4 = Cross(b - a, d - a);
            if (((d1 > 0f && d2 < 0f) || (d1 < 0f && d2 > 0f)) && ((d3 > 0f && d4 < 0f) || (d3 < 0f && d4 > 0f))) return true;
            Vector2 q;
            return SegmentDistance(a, c, d, out q) <= Epsilon || SegmentDistance(b, c, d, out q) <= Epsilon
                || SegmentDistance(c, a, b, out q) <= Epsilon || SegmentDistance(d, a, b, out q) <= Epsilon;
        }

        internal static bool SegmentBox(Vector2 a, Vector2 b, Vector2 min, Vector2 max)
        {
            if (a.x >= min.x && a.x <= max.x && a.y >= min.y && a.y <= max.y) return true;
            return RayBox(a, b - a, min, max) <= 1f;
        }
    }
}
