// Stand-in for the Unity engine's physics: Physics.gravity; colliders (box, capsule and the
// character controller) as axis-aligned boxes from their size, a box's center and the object's
// transform; CharacterController.Move stopping at solid colliders with its CollisionFlags and
// OnControllerColliderHit; Rigidbody moved each fixed step, stopping at solid colliders, with
// OnCollisionEnter; OnTriggerEnter/Stay/Exit on both objects while a moving body (a character
// controller or a rigidbody) overlaps a trigger. Only what the game's scripts call, the scenes set
// and the stand-in itself uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public static class Physics {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        internal const float Eps = 1e-4f;
        // Trigger pairs overlapping at the last fixed step, each with both colliders' enable generations.
        // Keyed by the two colliders' ids, the smaller first.
        internal static Dictionary<(int, int), Pair> triggerPairs = new Dictionary<(int, int), Pair>();
        internal struct Pair { public Collider a, b; public int ga, gb; }
        private static int nextId;
        internal static int NewId() { return ++nextId; }

        internal static void Reset() { gravity = new Vector3(0, -9.81f, 0); triggerPairs.Clear(); }

        /// <summary>Enabled colliders on active objects.</summary>
        internal static List<Collider> LiveColliders() {
            var list = new List<Collider>();
            foreach (GameObject go in Engine.AllGameObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.live) list.Add(col);
            return list;
        }

        /// <summary>
        /// Solid (non-trigger) colliders that a body on <paramref name="self"/> can run into. Character
        /// controllers pass through each other (the game puts its second runner where the first one is).
        /// </summary>
        internal static List<(Collider col, Box box)> Solids(GameObject self, bool forController) {
            var list = new List<(Collider, Box)>();
            foreach (Collider c in LiveColliders())
                if (!c.isTrigger && !(forController && c is CharacterController) && !IsSelfOrChild(c.gameObject, self)) list.Add((c, c.WorldBox()));
            return list;
        }

        private static bool IsSelfOrChild(GameObject go, GameObject self) {
            for (Transform t = go.transform; t != null; t = t.m_parent) if (t.gameObject == self) return true;
            return false;
        }

        /// <summary>Smallest push that takes box b out of box o.</summary>
        internal static Vector3 Depenetration(Box b, Box o) {
            Vector3 best = Vector3.zero; float bestLen = float.MaxValue;
            for (int a = 0; a < 3; a++) {
                float up = o.max[a] - b.min[a], down = b.max[a] - o.min[a];
                float d = up < down ? up : -down;
                if (Math.Abs(d) < bestLen) { bestLen = Math.Abs(d); best = Vector3.zero; best[a] = d; }
            }
            return best;
        }

        /// <summary>Moves box b along axis a by up to d, stopping at the first solid in the way; the solids hit are added to hits.</summary>
        internal static float Sweep(ref Box b, int a, float d, List<(Collider col, Box box)> solids, List<Collider> hits) {
            if (d == 0) return 0;
            float allowed = d;
            var at = new List<(Collider, float)>();
            foreach (var s in solids) {
                if (!b.OverlapsExcept(s.box, a)) continue;
                float gap;
                if (d > 0 && b.max[a] <= s.box.min[a] + Eps) gap = Math.Max(0, s.box.min[a] - b.max[a]);
                else if (d < 0 && b.min[a] >= s.box.max[a] - Eps) gap = Math.Min(0, s.box.max[a] - b.min[a]);
                else continue;
                if (Math.Abs(gap) > Math.Abs(d)) continue;
                at.Add((s.col, gap));
                if (Math.Abs(gap) < Math.Abs(allowed)) allowed = gap;
            }
            foreach (var (col, gap) in at) if (Math.Abs(gap - allowed) <= Eps && !hits.Contains(col)) hits.Add(col);
            b = b.Offset(a, allowed);
            return allowed;
        }

        internal static void Step(float dt) {
            foreach (GameObject go in Engine.AllGameObjects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToList())
                        if (c is Rigidbody rb && Object.IsAlive(rb) && go.activeInHierarchy) rb.Simulate(dt);
            StepTriggers();
        }

        private static void StepTriggers() {
            List<Collider> all = LiveColliders();
            var boxes = all.Select(c => c.WorldBox()).ToList();
            var now = new Dictionary<(int, int), Pair>();
            for (int i = 0; i < all.Count; i++) {
                Collider a = all[i];
                if (!a.isBody) continue;
                for (int j = 0; j < all.Count; j++) {
                    Collider b = all[j];
                    if (i == j || b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger) || !boxes[i].Overlaps(boxes[j])) continue;
                    if (a.m_id > b.m_id) { Collider t = a; a = b; b = t; }
                    now[(a.m_id, b.m_id)] = new Pair { a = a, b = b, ga = a.m_generation, gb = b.m_generation };
                    a = all[i];
                }
            }
            var before = triggerPairs;
            triggerPairs = now;
            foreach (var kv in now) {
                bool stay = before.TryGetValue(kv.Key, out Pair p) && p.ga == kv.Value.ga && p.gb == kv.Value.gb;
                SendPair(kv.Value.a, kv.Value.b, stay ? "OnTriggerStay" : "OnTriggerEnter");
            }
            // A pair that ends because a collider was disabled, deactivated or destroyed sends no exit, as in the engine.
            foreach (var kv in before) {
                Pair p = kv.Value;
                if (!now.ContainsKey(kv.Key) && p.a.live && p.b.live && p.a.m_generation == p.ga && p.b.m_generation == p.gb)
                    SendPair(p.a, p.b, "OnTriggerExit");
            }
        }

        private static void SendPair(Collider a, Collider b, string message) {
            if (Object.IsAlive(a) && Object.IsAlive(b)) Engine.SendToObject(a.gameObject, message, b);
            if (Object.IsAlive(a) && Object.IsAlive(b)) Engine.SendToObject(b.gameObject, message, a);
        }
    }

    internal struct Box {
        public Vector3 min, max;
        public Box(Vector3 center, Vector3 half) { min = center - half; max = center + half; }
        public bool Overlaps(Box o) {
            for (int a = 0; a < 3; a++) if (min[a] >= o.max[a] - Physics.Eps || max[a] <= o.min[a] + Physics.Eps) return false;
            return true;
        }
        public bool OverlapsExcept(Box o, int axis) {
            for (int a = 0; a < 3; a++)
                if (a != axis && (min[a] >= o.max[a] - Physics.Eps || max[a] <= o.min[a] + Physics.Eps)) return false;
            return true;
        }
        public Box Offset(Vector3 d) { return new Box { min = min + d, max = max + d }; }
        public Box Offset(int a, float d) { Vector3 v = Vector3.zero; v[a] = d; return Offset(v); }
        public static Box Union(Box a, Box b) {
            return new Box { min = new Vector3(Math.Min(a.min.x, b.min.x), Math.Min(a.min.y, b.min.y), Math.Min(a.min.z, b.min.z)),
                             max = new Vector3(Math.Max(a.max.x, b.max.x), Math.Max(a.max.y, b.max.y), Math.Max(a.max.z, b.max.z)) };
        }
    }

    public class Collider : Component {
        private bool m_enabled = true;
        public bool isTrigger;
        internal int m_generation;
        internal readonly int m_id = Physics.NewId();

        /// <summary>Turning a collider on again makes it a new one for triggers (a new enter), as in the engine.</summary>
        public bool enabled {
            get { return m_enabled; }
            set { if (value && !m_enabled) m_generation++; m_enabled = value; }
        }

        internal bool live { get { return IsAlive(this) && m_enabled && gameObject.activeInHierarchy; } }
        /// <summary>A collider that moves on its own: a character controller, or one on a rigidbody's object.</summary>
        internal bool isBody { get { return this is CharacterController || gameObject.GetComponent<Rigidbody>() != null; } }

        internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
        internal virtual Vector3 LocalHalf { get { return new Vector3(0.5f, 0.5f, 0.5f); } }

        /// <summary>The world box: the local box scaled, rotated and placed by the transform, then made axis-aligned.</summary>
        internal virtual Box WorldBox() {
            Transform t = transform;
            Vector3 s = t.lossyScale, h = LocalHalf;
            Quaternion r = t.rotation;
            Vector3 ax = Abs(r * Vector3.right) * Math.Abs(h.x * s.x);
            Vector3 ay = Abs(r * Vector3.up) * Math.Abs(h.y * s.y);
            Vector3 az = Abs(r * Vector3.forward) * Math.Abs(h.z * s.z);
            return new Box(t.TransformPoint(LocalCenter), ax + ay + az);
        }
        internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
    }

    public class BoxCollider : Collider {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
        internal override Vector3 LocalCenter { get { return center; } }
        internal override Vector3 LocalHalf { get { return size * 0.5f; } }
    }

    public class CapsuleCollider : Collider {
        public float radius = 0.5f;
        public float height = 2f;
        internal override Vector3 LocalHalf { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class ControllerColliderHit {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class CharacterController : Collider {
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        private CollisionFlags m_flags;

        public bool isGrounded { get { return (m_flags & CollisionFlags.Below) != 0; } }

        internal override Vector3 LocalHalf { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

        /// <summary>The capsule stays upright in the world whatever the rotation, as the engine's does.</summary>
        internal override Box WorldBox() {
            Vector3 s = Abs(transform.lossyScale);
            float r = radius * Math.Max(s.x, s.z);
            return new Box(transform.position, new Vector3(r, Math.Max(height / 2 * s.y, r), r));
        }

        /// <summary>
        /// Moves by motion, sliding along and stopping at solid colliders: up first when rising, then
        /// sideways (climbing steps up to stepOffset), then down. Returns where it was blocked and sends
        /// OnControllerColliderHit for each collider it ran into.
        /// </summary>
        public CollisionFlags Move(Vector3 motion) {
            if (!enabled || !gameObject.activeInHierarchy) {
                Debug.LogError("CharacterController.Move called on inactive controller");
                return CollisionFlags.None;
            }
            List<(Collider col, Box box)> solids = Physics.Solids(gameObject, true);
            Box b = WorldBox();
            Vector3 start = transform.position, moved = Vector3.zero;
            var hits = new List<Collider>();
            CollisionFlags flags = CollisionFlags.None;
            // A collider that moved into the controller pushes it out and counts as run into.
            foreach (var s in solids)
                if (b.Overlaps(s.box)) {
                    Vector3 push = Physics.Depenetration(b, s.box);
                    b = b.Offset(push); moved += push;
                    AddHit(hits, s.col);
                    flags |= push.y > 0 ? CollisionFlags.Below : push.y < 0 ? CollisionFlags.Above : CollisionFlags.Sides;
                }
            bool wasGrounded = isGrounded;
            if (motion.y > 0) moved.y += Vertical(ref b, motion.y, solids, hits, ref flags);
            for (int a = 0; a <= 2; a += 2) {
                if (motion[a] == 0) continue;
                var sideHits = new List<Collider>();
                float done = Physics.Sweep(ref b, a, motion[a], solids, sideHits);
                if (sideHits.Count > 0 && stepOffset > 0 && wasGrounded && motion.y <= 0) {
                    float lift = sideHits.Max(c => c.WorldBox().max.y) - b.min.y;
                    Box raised = b.Offset(1, lift);
                    if (lift > 0 && lift <= stepOffset + Physics.Eps && !solids.Any(s => raised.Overlaps(s.box))) {
                        b = raised; moved.y += lift;
                        var more = new List<Collider>();
                        done += Physics.Sweep(ref b, a, motion[a] - done, solids, more);
                        foreach (Collider c in sideHits) AddHit(hits, c);
                        sideHits = more;
                    }
                }
                moved[a] += done;
                foreach (Collider c in sideHits) AddHit(hits, c);
                if (sideHits.Count > 0) flags |= CollisionFlags.Sides;
            }
            if (motion.y < 0) moved.y += Vertical(ref b, motion.y, solids, hits, ref flags);

            transform.position = start + moved;
            m_flags = flags;
            foreach (Collider c in hits) {
                if (!IsAlive(this) || !IsAlive(c)) break;
                var hit = new ControllerColliderHit { collider = c };
                Engine.SendToObject(gameObject, "OnControllerColliderHit", hit);
            }
            return flags;
        }

        private static float Vertical(ref Box b, float dy, List<(Collider col, Box box)> solids, List<Collider> hits,
                                      ref CollisionFlags flags) {
            var vh = new List<Collider>();
            float done = Physics.Sweep(ref b, 1, dy, solids, vh);
            foreach (Collider c in vh) AddHit(hits, c);
            if (vh.Count > 0) flags |= dy > 0 ? CollisionFlags.Above : CollisionFlags.Below;
            return done;
        }

        private static void AddHit(List<Collider> hits, Collider c) {
            if (!hits.Contains(c)) hits.Add(c);
        }
    }

    public enum ForceMode { Impulse = 1 }

    public struct ContactPoint {
        /// <summary>Points from the other collider towards this one.</summary>
        public Vector3 normal { get; internal set; }
        public Collider otherCollider { get; internal set; }
    }

    public class Collision {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public ContactPoint[] contacts { get; internal set; }
    }

    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool useGravity = true;
        // Colliders touched at the last step; a new one gets OnCollisionEnter. Not copied by Instantiate.
        private readonly HashSet<Collider> m_touching = new HashSet<Collider>(ReferenceEqualityComparer.Instance);

        /// <summary>An impulse on a body of mass 1: the velocity changes by the force.</summary>
        public void AddForce(Vector3 force, ForceMode mode) {
            velocity += force;
        }

        /// <summary>One fixed step: out of any solid it was pushed into, gravity, then the move, stopping at solids.</summary>
        internal void Simulate(float dt) {
            List<Collider> own = gameObject.components.OfType<Collider>()
                .Where(c => c.live && !c.isTrigger && !(c is CharacterController)).ToList();
            if (useGravity) velocity += Physics.gravity * dt;
            Vector3 motion = velocity * dt;
            if (own.Count == 0) { transform.position += motion; m_touching.Clear(); return; }

            Box b = own[0].WorldBox();
            foreach (Collider c in own.Skip(1)) b = Box.Union(b, c.WorldBox());
            List<(Collider col, Box box)> solids = Physics.Solids(gameObject, false);
            var contacts = new List<(Collider other, Vector3 normal)>();
            Vector3 moved = Vector3.zero;
            foreach (var s in solids)
                if (b.Overlaps(s.box)) {
                    Vector3 push = Physics.Depenetration(b, s.box);
                    b = b.Offset(push); moved += push;
                    Vector3 n = push.normalized;
                    float into = Vector3.Dot(velocity, n);
                    if (into < 0) { velocity -= n * into; motion -= n * Vector3.Dot(motion, n); }
                    contacts.Add((s.col, n));
                }
            foreach (int a in new[] { 1, 0, 2 }) {
                var hits = new List<Collider>();
                float done = Physics.Sweep(ref b, a, motion[a], solids, hits);
                moved[a] += done;
                if (hits.Count == 0) continue;
                Vector3 n = Vector3.zero; n[a] = -Math.Sign(motion[a]);
                Vector3 v = velocity; v[a] = 0; velocity = v;
                foreach (Collider c in hits) contacts.Add((c, n));
            }
            transform.position += moved;

            var fresh = contacts.Where(c => !m_touching.Contains(c.other)).GroupBy(c => c.other).Select(g => g.First()).ToList();
            m_touching.Clear();
            foreach (var c in contacts) m_touching.Add(c.other);
            Collider mine = own[0];
            foreach (var (other, n) in fresh) {
                if (!IsAlive(this) || !IsAlive(other)) break;
                Engine.SendToObject(gameObject, "OnCollisionEnter", new Collision {
                    collider = other,
                    contacts = new[] { new ContactPoint { normal = n, otherCollider = other } } });
                if (!IsAlive(this) || !IsAlive(other)) break;
                Engine.SendToObject(other.gameObject, "OnCollisionEnter", new Collision {
                    collider = mine,
                    contacts = new[] { new ContactPoint { normal = Vector3.zero - n, otherCollider = mine } } });
            }
        }
    }

    internal static partial class Engine {
        static partial void PhysicsStep(float fixedDt) {
            // Inside the fixed pass Time.deltaTime is the fixed step scaled by Time.timeScale, the
            // simulated time that passes in it.
            Physics.Step(Time.deltaTime);
        }

        static partial void ResetParts() {
            Physics.Reset();
            ResetPresentation();
        }
        static partial void ResetPresentation();
    }
}
