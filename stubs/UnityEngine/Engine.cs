// Stand-in for Unity's engine (not the real engine): scene, messages, frames, coroutines, physics, copies, and the StandIn hooks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Purchasing;

namespace UnityEngine
{
    /// <summary>Hooks for the player program and tests; not part of Unity's API.</summary>
    public static class StandIn
    {
        public static TextWriter Output = Console.Out;
        public static bool QuitRequested;
        public static List<string> PlayedSounds = new List<string>();
        public static bool AdsReady = true;
        public static List<string> AdsShown = new List<string>();
        public static Dictionary<string, List<long>> LeaderboardScores = new Dictionary<string, List<long>>();

        public static void NewScene() { Runtime.NewScene(); }
        public static void EndSceneLoad() { Runtime.EndSceneLoad(); }
        public static void MarkPrefab(GameObject root) { Runtime.MarkPrefab(root); }
        public static void Frame() { Runtime.Frame(); }
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60.0);
            for (int i = 0; i < n; i++) Runtime.Frame();
        }
        public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
        public static void SetFocus(bool focus) { Runtime.SetFocus(focus); }
        public static IEnumerable<GameObject> SceneObjects { get { return Runtime.all.Where(g => !g.destroyed && !g.InPrefab).ToList(); } }
        public static bool IsRuntime(GameObject go) { return go is not null && go.runtime; }
        public static void SetStore(params (string id, string description, string price)[] products) { Store.products = products.ToList(); }
    }

    internal static class Runtime
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Component> colliders = new List<Component>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<AudioListener> listeners = new List<AudioListener>();
        static List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, double due)> pendingDestroy = new List<(Object, double)>();
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static bool loading;

        // ---------- registration ----------
        internal static void Register(GameObject g)
        {
            all.Add(g);
            g.runtime = !loading;
        }

        internal static void Attach(GameObject g, Component c)
        {
            c.go = g;
            g.components.Add(c);
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Collider || c is Collider2D) colliders.Add(c);
            if (c is Rigidbody rb) bodies.Add(rb);
            if (c is AudioListener al) listeners.Add(al);
        }

        static bool Live(GameObject g) { return !g.destroyed && !g.InPrefab; }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo Find(Type t, string name)
        {
            if (methods.TryGetValue((t, name), out var m)) return m;
            for (var k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(object) && m == null; k = k.BaseType)
                foreach (var mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1) { m = mi; break; }
            methods[(t, name)] = m;
            return m;
        }

        internal static object Send(MonoBehaviour mb, string name, object arg = null)
        {
            var m = Find(mb.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Report(mb.GetType().Name + "." + name, e.InnerException ?? e); }
            catch (Exception e) { Report(mb.GetType().Name + "." + name, e); }
            return null;
        }

        internal static void Report(string where, Exception e)
        {
            // Only the exception's message and the first line of its stack trace are written to
            // StandIn.Output, unlike Unity, which logs the full trace to its console.
            StandIn.Output.WriteLine("Exception in " + where + ": " + e.Message);
            var first = (e.StackTrace ?? "").Split('\n').FirstOrDefault(l => l.Trim().Length > 0);
            StandIn.Output.WriteLine("  " + e.GetType().Name + (first != null ? " " + first.Trim() : ""));
        }

        // ---------- activation ----------
        internal static void Refresh(GameObject g)
        {
            if (g.destroyed) return;
            RefreshSelf(g);
            foreach (var ch in g.transform.children.ToArray()) Refresh(ch.gameObject);
        }

        static void RefreshSelf(GameObject g)
        {
            foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) RefreshBehaviour(mb);
        }

        internal static void RefreshBehaviour(MonoBehaviour mb)
        {
            var g = mb.go;
            if (loading || mb.destroyed || g is null || g.destroyed || g.InPrefab) return;
            if (!mb.awoken && g.activeInHierarchy) { mb.awoken = true; Send(mb, "Awake"); }
            bool on = !mb.destroyed && !g.destroyed && mb.isEnabled && g.activeInHierarchy && mb.awoken;
            if (on != mb.isOn)
            {
                mb.isOn = on;
                if (on) { if (!mb.started) startQueue.Add(mb); Send(mb, "OnEnable"); }
                else Send(mb, "OnDisable");
            }
            if (!g.activeInHierarchy) StopAll(mb);
        }

        // ---------- scene ----------
        internal static void NewScene()
        {
            foreach (var g in all)
            {
                g.destroyed = true;
                foreach (var c in g.components) c.destroyed = true;
            }
            all.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); listeners.Clear();
            startQueue.Clear(); coroutines.Clear(); pendingDestroy.Clear(); touching.Clear();
            Time.Reset();
            Input.pressed.Clear(); Input.down.Clear();
            StandIn.PlayedSounds.Clear();
            StandIn.AdsShown.Clear();
            StandIn.AdsReady = true;
            StandIn.QuitRequested = false;
            StandIn.LeaderboardScores.Clear();
            Advertisements.Advertisement.Reset();
            Store.products = null;
            Social.Reset();
            PlayerPrefs.Reload();
            loading = true;
        }

        internal static void EndSceneLoad()
        {
            if (!loading) return;
            loading = false;
            foreach (var g in all.ToArray())
                if (Live(g) && g.activeInHierarchy) RefreshSelf(g);
        }

        internal static void MarkPrefab(GameObject root)
        {
            root.prefabRoot = true;
            Quiet(root);
        }

        static void Quiet(GameObject g)
        {
            foreach (var c in g.components) if (c is MonoBehaviour mb) { mb.isOn = false; StopAll(mb); }
            foreach (var ch in g.transform.children) Quiet(ch.gameObject);
        }

        internal static void SetFocus(bool focus)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.isOn && !mb.destroyed && Live(mb.go)) Send(mb, "OnApplicationFocus", focus);
        }

        // ---------- frame ----------
        internal static void Frame()
        {
            if (loading) EndSceneLoad();
            Time.Advance();
            Input.down.Clear();
            Input.down.UnionWith(Input.pressed);
            Input.pressed.Clear();

            // 1. Start
            var queue = startQueue;
            startQueue = new List<MonoBehaviour>();
            foreach (var mb in queue)
            {
                if (mb.started) continue;
                if (mb.destroyed || !mb.isOn) continue; // queued again when it is enabled
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator e && mb.go.activeInHierarchy) StartCoroutine(mb, e);
            }

            // 2. physics
            Physics();

            // 3. Update
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.destroyed || !mb.isOn || !mb.started) continue;
                if (Find(mb.GetType(), "Update") != null) Send(mb, "Update");
            }

            // 4. coroutines
            foreach (var c in coroutines.OrderBy(c => c.seq).ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (c.lastFrame == Time.frameCount) continue;
                bool ready = c.kind switch
                {
                    1 => Time.scaledNow >= c.until - 1e-5,
                    2 => Time.unscaledNow >= c.until - 1e-5,
                    3 => c.nested.done,
                    _ => true
                };
                if (ready) Step(c);
            }
            coroutines.RemoveAll(c => c.done);

            // 5. destroys
            var due = pendingDestroy.Where(p => p.due <= Time.scaledNow + 1e-5).ToList();
            pendingDestroy.RemoveAll(p => p.due <= Time.scaledNow + 1e-5);
            foreach (var p in due) DoDestroy(p.obj);
            if (due.Count > 0) Purge();

            // 6. keys
            Input.down.Clear();
        }

        // ---------- coroutines ----------
        static long steps;
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.lastFrame = Time.frameCount;
            c.seq = ++steps;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(c.owner.GetType().Name + "." + RoutineName(c.routine), e);
                c.done = true;
                return;
            }
            if (c.done) return;
            if (!more) { c.done = true; return; }
            c.kind = 0;
            switch (c.routine.Current)
            {
                case WaitForSeconds w: c.kind = 1; c.until = Time.scaledNow + w.seconds; break;
                case WaitForSecondsRealtime w: c.kind = 2; c.until = Time.unscaledNow + w.seconds; break;
                case Coroutine n: c.kind = 3; c.nested = n; break;
                case IEnumerator e:
                    var n2 = c.owner.go.activeInHierarchy ? StartCoroutine(c.owner, e) : null;
                    if (n2 != null) { c.kind = 3; c.nested = n2; }
                    break;
            }
        }

        static string RoutineName(IEnumerator r)
        {
            var n = r.GetType().Name;
            int a = n.IndexOf('<'), b = n.IndexOf('>');
            return a >= 0 && b > a ? n.Substring(a + 1, b - a - 1) : n;
        }

        internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine co)
        {
            foreach (var c in coroutines)
                if (c.owner == (object)owner && (c == (object)co || (routine != null && c.routine == routine))) c.done = true;
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (c.owner == (object)owner) c.done = true;
        }

        // ---------- destroy ----------
        internal static void QueueDestroy(Object obj, float t)
        {
            if (pendingDestroy.Any(p => ReferenceEquals(p.obj, obj) && p.due <= Time.scaledNow + t)) return;
            pendingDestroy.Add((obj, Time.scaledNow + Math.Max(0f, t)));
        }

        static void DoDestroy(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.InPrefab) return;
                var list = new List<GameObject>();
                Flatten(g, list);
                foreach (var x in list)
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour mb && mb.isOn && !mb.destroyed) { mb.isOn = false; Send(mb, "OnDisable"); }
                foreach (var x in list)
                    foreach (var c in x.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
                g.transform.DetachQuiet();
                foreach (var x in list)
                {
                    x.destroyed = true;
                    foreach (var c in x.components) { c.destroyed = true; if (c is MonoBehaviour mb) StopAll(mb); }
                }
            }
            else if (obj is Component c)
            {
                // Destroying a Transform is ignored silently in this stub, while Unity also
                // refuses it but logs an error.
                if (c is Transform || c.go is null) return;
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (mb.isOn) { mb.isOn = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                    StopAll(mb);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Flatten(GameObject g, List<GameObject> list)
        {
            list.Add(g);
            foreach (var ch in g.transform.children) Flatten(ch.gameObject, list);
        }

        static void Purge()
        {
            all.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(c => c.destroyed);
            listeners.RemoveAll(c => c.destroyed);
        }

        // ---------- physics ----------
        struct Box { public Component c; public Vector3 min, max; public bool is2D; }

        static bool Usable(Component c)
        {
            if (c.destroyed || c.go is null || c.go.destroyed || !c.go.activeInHierarchy) return false;
            if (c is Collider col) return col.enabled;
            return ((Collider2D)c).isEnabled;
        }

        static void Physics()
        {
            float dt = Time.deltaTime;
            // Bodies only move by velocity times the frame's delta time, once per frame, unlike
            // Unity's Rigidbody, which steps on the fixed physics rate and applies gravity, drag
            // and contact response.
            foreach (var rb in bodies.ToArray())
                if (!rb.destroyed && Live(rb.go) && rb.go.activeInHierarchy && rb.velocity.sqrMagnitude > 0)
                    rb.transform.position += rb.velocity * dt;

            var boxes = new List<Box>();
            foreach (var c in colliders)
            {
                if (!Usable(c) || c.go.InPrefab) continue;
                var t = c.transform;
                Vector3 s = t.lossyScale, center, size;
                bool is2D = c is Collider2D;
                // Only BoxCollider and BoxCollider2D take part in overlap tests here, and any
                // other collider shape is skipped, unlike Unity, which tests every shape.
                if (c is BoxCollider b) { center = b.center; size = b.size; }
                else if (c is BoxCollider2D b2) { center = b2.offset; size = b2.size; }
                else continue;
                // Bounds are axis-aligned boxes built from position and lossy scale, so rotation
                // is ignored and a rotated box overlaps as if unrotated, unlike Unity's oriented
                // colliders.
                var wc = t.position + Vector3.Scale(center, s);
                var half = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
                boxes.Add(new Box { c = c, min = wc - half, max = wc + half, is2D = is2D });
            }
            boxes.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            var now = new HashSet<(int, int)>();
            var fresh = new List<(Component, Component)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                var a = boxes[i];
                for (int j = i + 1; j < boxes.Count && boxes[j].min.x < a.max.x; j++)
                {
                    var b = boxes[j];
                    if (a.is2D != b.is2D || a.c.go == (object)b.c.go) continue;
                    if (!(a.min.y < b.max.y && b.min.y < a.max.y)) continue;
                    if (!a.is2D && !(a.min.z < b.max.z && b.min.z < a.max.z)) continue;
                    var key = a.c.id < b.c.id ? (a.c.id, b.c.id) : (b.c.id, a.c.id);
                    now.Add(key);
                    if (!touching.Contains(key)) fresh.Add(a.c.id < b.c.id ? (a.c, b.c) : (b.c, a.c));
                }
            }
            touching = now;
            fresh.Sort((p, q) => p.Item1.id != q.Item1.id ? p.Item1.id.CompareTo(q.Item1.id) : p.Item2.id.CompareTo(q.Item2.id));
            // A pair is reported with no Rigidbody on either side, unlike Unity, which needs a
            // Rigidbody or Rigidbody2D on at least one collider, and only the Enter messages are
            // sent, never Stay or Exit.
            foreach (var (a, b) in fresh)
            {
                if (a is Collider ca && b is Collider cb)
                {
                    // Two non-trigger 3D colliders get no message at all here, where Unity would
                    // send OnCollisionEnter when a Rigidbody is involved.
                    if (!ca.isTrigger && !cb.isTrigger) continue;
                    Deliver(a, b, "OnTriggerEnter", () => cb);
                    Deliver(b, a, "OnTriggerEnter", () => ca);
                }
                else
                {
                    // Every 2D pair gets OnCollisionEnter2D, trigger colliders included, unlike
                    // Unity, which sends OnTriggerEnter2D when either collider is a trigger.
                    Deliver(a, b, "OnCollisionEnter2D", () => new Collision2D((Collider2D)b, (Collider2D)a));
                    Deliver(b, a, "OnCollisionEnter2D", () => new Collision2D((Collider2D)a, (Collider2D)b));
                }
            }
        }

        static void Deliver(Component self, Component other, string msg, Func<object> arg)
        {
            foreach (var c in self.go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                if (!Usable(self) || !Usable(other) || mb.destroyed || !mb.isOn) continue;
                Send(mb, msg, arg());
            }
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 pos, Quaternion rot, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (!(original is GameObject) && !(original is Component))
            {
                var o = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, o, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
                o.name = original.name + "(Clone)";
                return o;
            }
            var srcRoot = original is GameObject sg ? sg : ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            var root = CloneTree(srcRoot, map, pairs);
            foreach (var (s, d) in pairs)
            {
                CopyFields(s, d, map);
                if (s is Behaviour sb) ((Behaviour)d).isEnabled = sb.isEnabled;
            }
            root.name = srcRoot.name + "(Clone)";
            var t = root.transform;
            var st = srcRoot.transform;
            if (parent is not null)
            {
                t.AttachQuiet(parent);
                if (hasPose) { t.position = pos; t.rotation = rot; }
                else if (worldStays) { t.position = st.position; t.rotation = st.rotation; }
            }
            else if (hasPose) { t.position = pos; t.rotation = rot; }
            else { t.position = st.position; t.rotation = st.rotation; }
            Refresh(root);
            return original is GameObject ? root : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(src.name);
            g.tag = src.tag;
            g.active = src.active;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var d = (Component)Activator.CreateInstance(c.GetType(), true);
                Attach(g, d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (var ch in src.transform.children)
                CloneTree(ch.gameObject, map, pairs).transform.AttachQuiet(g.transform);
            return g;
        }

        static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour) };

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Every instance field except delegates is copied, private non-serialized ones
            // included, unlike Unity's Instantiate, which copies only serialized fields and leaves
            // the rest at their initial values.
            for (var t = src.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (engineBases.Contains(t)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (Copy(f.GetValue(src), map, 0, out var v)) f.SetValue(dst, v);
                }
            }
        }

        // Gives the value a copied field gets; false leaves the copy's own initial value.
        static bool Copy(object v, Dictionary<object, object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { if (map.TryGetValue(o, out var m)) result = m; return true; }
            if (depth > 8) return false;
            if (v is Array a)
            {
                var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) if (Copy(a.GetValue(i), map, depth + 1, out var e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            var vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var e in (IList)v) nl.Add(Copy(e, map, depth + 1, out var ce) ? ce : null);
                result = nl;
                return true;
            }
            if (v is Events.UnityEventBase ev) { result = ev.CloneEvent(); return true; }
#pragma warning disable SYSLIB0050
            bool serializable = (vt.Attributes & TypeAttributes.Serializable) != 0;
#pragma warning restore SYSLIB0050
            if (serializable && !(vt.Namespace ?? "").StartsWith("System") && vt.GetConstructor(Type.EmptyTypes) != null)
            {
                var n = Activator.CreateInstance(vt);
                for (var k = vt; k != null && k != typeof(object); k = k.BaseType)
                    foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!typeof(Delegate).IsAssignableFrom(f.FieldType) && Copy(f.GetValue(v), map, depth + 1, out var fv)) f.SetValue(n, fv);
                result = n;
                return true;
            }
            return false;
        }
    }
}
