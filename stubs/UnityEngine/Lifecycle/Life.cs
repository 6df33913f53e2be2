// Part of a plain stand-in of the Unity engine (which does not run here and is not rebuilt), with
// only what the game's scripts call. The engine's loop: registry, messages (found by reflection,
// cached per type), Invoke, coroutines, destruction, scene loads. Script exceptions reach the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal sealed class Inv
    {
        internal MonoBehaviour mb;
        internal string name;
        internal double due;
    }

    internal static class Life
    {
        const double Eps = 1e-6;
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static readonly List<GameObject> objects = new List<GameObject>(); // creation order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> starts = new List<MonoBehaviour>();
        internal static readonly List<Inv> invokes = new List<Inv>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, double due)> destroys = new List<(Object, double)>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<(int index, AsyncOperation op)> loads = new List<(int, AsyncOperation)>();
        internal static readonly Dictionary<GameObject, PointerEventData> presses = new Dictionary<GameObject, PointerEventData>(ReferenceEqualityComparer.Instance);
        internal static int activeScene = -1;
        internal static bool building; // inside a scene builder: new components wait for the scene's wake
        static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> s_noArg = new Dictionary<(Type, string), MethodInfo>();

        internal static object New(Type t) => t.GetConstructor(Declared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

        internal static void Attach(GameObject g, Component c)
        {
            c.m_go = g;
            g.m_components.Add(c);
            if (c is MonoBehaviour mb)
                behaviours.Add(mb);
        }

        internal static List<GameObject> Tree(GameObject g) => g.m_transform.m_children.SelectMany(t => Tree(t.m_go)).Prepend(g).ToList();

        static MonoBehaviour[] Behaviours(GameObject g) => g.m_components.OfType<MonoBehaviour>().ToArray();

        // Methods of that name with at most one parameter, most derived first.
        internal static MethodInfo[] Methods(Type t, string name)
        {
            if (!s_methods.TryGetValue((t, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
                {
                    list.AddRange(k.GetMethods(Declared).Where(m => m.Name == name && !m.IsGenericMethodDefinition
                        && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())));
                }
                s_methods[(t, name)] = found = list.ToArray();
            }
            return found;
        }

        internal static MethodInfo NoArg(Type t, string name)
        {
            if (!s_noArg.TryGetValue((t, name), out MethodInfo m))
                s_noArg[(t, name)] = m = Methods(t, name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m;
        }

        // A message written as a coroutine (IEnumerator Start ...) runs as one.
        static void Call(MonoBehaviour mb, MethodInfo m, object[] args = null)
        {
            // Any message whose method returns an IEnumerator is run as a coroutine in this stub,
            // Awake and Update included, unlike Unity, which does this only for some messages such
            // as Start and logs an error for the others.
            if (m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, args, null) is IEnumerator e)
                StartCoroutine(mb, e);
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            MethodInfo m = NoArg(mb.GetType(), name);
            if (m != null)
                Call(mb, m);
        }

        // Calls name(value) or name() on one behaviour; false when it has no such method.
        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                    zero = zero ?? m;
                else if (value == null || ps[0].ParameterType.IsInstanceOfType(value))
                    one = one ?? m;
            }
            MethodInfo pick = value != null ? one ?? zero : zero ?? one;
            if (pick != null)
                Call(mb, pick, pick == one ? new[] { value } : null);
            return pick != null;
        }

        internal static void Send(GameObject g, string name, object value, bool upwards, SendMessageOptions options)
        {
            int n = 0;
            for (Transform t = g.m_transform; t != null; t = upwards ? t.m_parent : null)
            {
                if (t.m_go.activeInHierarchy)
                    n += Behaviours(t.m_go).Count(mb => !mb.m_destroyed && CallMessage(mb, name, value));
            }
            if (n == 0 && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // A physics message: to every behaviour of the object, enabled or not.
        internal static void Contact(GameObject g, string name, object value)
        {
            foreach (MonoBehaviour mb in Behaviours(g).Where(b => !b.m_destroyed))
                CallMessage(mb, name, value);
        }

        internal static void WakeGO(GameObject g)
        {
            foreach (MonoBehaviour mb in Behaviours(g))
            {
                if (!g.Live)
                    return;
                WakeMB(mb);
            }
        }

        // Awake once, the first time its object is active; then OnEnable if enabled; Start waits.
        internal static void WakeMB(MonoBehaviour mb)
        {
            if (!mb.m_awoken && !mb.m_destroyed)
            {
                mb.m_awoken = true;
                Message(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_live && !mb.m_destroyed && mb.m_go.Live)
            {
                mb.m_live = true;
                if (!mb.m_started)
                    starts.Add(mb);
                Message(mb, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (mb.m_live)
            {
                mb.m_live = false;
                Message(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (!mb.m_enabled)
                Disable(mb);
            else if (!building && mb.m_go != null && mb.m_go.Live)
                WakeMB(mb);
        }

        // After activeSelf, the parent or the asset mark changed: wake or put to sleep the subtree.
        internal static void LiveChanged(GameObject g, bool was)
        {
            bool now = g.Live;
            if (was && !now)
                Sleep(g);
            else if (!was && now && !building)
                Activate(g);
        }

        static void Activate(GameObject g)
        {
            if (!g.Live)
                return;
            WakeGO(g);
            foreach (Transform c in g.m_transform.m_children.ToArray())
                Activate(c.m_go);
        }

        // OnDisable on the live behaviours of g and its children; their coroutines stop and their
        // bodies come to rest.
        static void Sleep(GameObject g)
        {
            foreach (Rigidbody body in g.m_components.OfType<Rigidbody>())
                body.velocity = body.angularVelocity = Vector3.zero;
            foreach (MonoBehaviour mb in Behaviours(g))
            {
                Disable(mb);
                StopCoroutines(mb);
            }
            foreach (Transform c in g.m_transform.m_children.ToArray())
                Sleep(c.m_go);
        }

        static void RunStarts()
        {
            while (starts.Count > 0)
            {
                MonoBehaviour[] batch = starts.ToArray();
                starts.Clear();
                for (int i = 0; i < batch.Length; i++)
                {
                    MonoBehaviour mb = batch[i];
                    if (mb.m_started || !mb.m_live || mb.m_destroyed)
                        continue;
                    mb.m_started = true;
                    try
                    {
                        Message(mb, "Start");
                    }
                    catch
                    {
                        starts.InsertRange(0, batch.Skip(i + 1));
                        throw;
                    }
                }
            }
        }

        static void Pass(string name)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray().Where(b => b.m_live && b.m_started && !b.m_destroyed))
                Message(mb, name);
        }

        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            if (NoArg(mb.GetType(), name) == null)
                Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
            else
                invokes.Add(new Inv { mb = mb, name = name, due = Time.s_time + delay });
        }

        // Invokes run while their object is inactive too; they end with it.
        static void RunInvokes()
        {
            foreach (Inv i in invokes.Where(i => i.due <= Time.s_time + Eps).OrderBy(i => i.due).ToArray().Where(invokes.Contains))
            {
                invokes.Remove(i);
                Message(i.mb, i.name);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (mb.m_go == null || !mb.m_go.Live)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = mb, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        // Runs the coroutine up to its next yield; a yielded IEnumerator runs inside it at once.
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch
                {
                    c.done = true;
                    throw;
                }
                if (c.done)
                    return;
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                }
                else if (top.Current is IEnumerator inner)
                    c.stack.Push(inner);
                else
                {
                    object y = c.wait = top.Current;
                    c.frame = Time.frameCount;
                    c.until = y is WaitForSeconds w ? Time.s_time + w.seconds : y is WaitForSecondsRealtime r ? Time.s_unscaled + r.seconds : 0;
                    return;
                }
            }
        }

        // Never in the frame it yielded; null and anything else resume on the next frame.
        static bool Ready(Coroutine c)
        {
            if (Time.frameCount <= c.frame)
                return false;
            switch (c.wait)
            {
                case WaitForSeconds _:
                    return Time.s_time + Eps >= c.until;
                case WaitForSecondsRealtime _:
                    return Time.s_unscaled + Eps >= c.until;
                case AsyncOperation op:
                    return op.isDone;
                case Coroutine other:
                    return other.done;
                // WaitForEndOfFrame and WaitForFixedUpdate fall here and resume on the next
                // frame's coroutine pass in this stub, unlike Unity, which resumes them at the end
                // of the same frame and after the next physics step.
                default:
                    return true;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray().Where(c => !c.done && Ready(c)))
                Step(c);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void StopCoroutines(MonoBehaviour mb) => coroutines.ForEach(c => c.done |= ReferenceEquals(c.owner, mb));

        internal static void QueueDestroy(Object obj, float t)
        {
            if (!Object.IsNull(obj))
                destroys.Add((obj, Time.s_time + t));
        }

        static void RunDestroys()
        {
            for (int round = 0; round < 100; round++)
            {
                var due = destroys.Where(d => d.due <= Time.s_time + Eps).ToArray();
                if (due.Length == 0)
                    return;
                destroys.RemoveAll(d => d.due <= Time.s_time + Eps);
                foreach (var d in due)
                    DestroyNow(d.obj);
            }
        }

        // A GameObject goes with its children: OnDisable (where enabled and active), then OnDestroy
        // (where Awake ran). A component goes alone.
        internal static void DestroyNow(Object obj)
        {
            // Destroying a Transform is silently ignored in this stub, unlike Unity, which logs an
            // error and keeps the component.
            if (Object.IsNull(obj) || obj is Transform)
                return;
            if (obj is GameObject g)
            {
                List<GameObject> tree = Tree(g);
                Sleep(g);
                foreach (MonoBehaviour mb in tree.SelectMany(Behaviours).ToArray().Where(b => b.m_awoken && !b.m_destroyed))
                    Message(mb, "OnDestroy");
                g.m_transform.AttachRaw(null);
                foreach (GameObject x in tree)
                {
                    x.m_destroyed = true;
                    x.m_components.ForEach(Forget);
                }
                objects.RemoveAll(x => x.m_destroyed);
                behaviours.RemoveAll(b => b.m_destroyed);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.m_awoken)
                        Message(mb, "OnDestroy");
                    behaviours.Remove(mb);
                }
                c.m_go.m_components.Remove(c);
                Forget(c);
            }
            else
                obj.m_destroyed = true;
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb)
            {
                invokes.RemoveAll(i => ReferenceEquals(i.mb, mb));
                StopCoroutines(mb);
            }
        }

        internal static IEnumerable<Object> FindAll(Type type)
            => objects.Where(g => g.Live).SelectMany(g => g.m_components.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();

        // Unknown scenes throw (Unity would log an error and load nothing).
        internal static int SceneIndex(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            return i >= 0 ? i : throw new ArgumentException("Scene '" + name + "' is not registered (EngineHost.RegisterScene)");
        }

        internal static AsyncOperation QueueLoad(int index)
        {
            CheckIndex(index);
            var op = new AsyncOperation();
            loads.Add((index, op));
            return op;
        }

        static void CheckIndex(int index)
        {
            if (index < 0 || index >= scenes.Count)
                throw new ArgumentException("No scene with build index " + index + " is registered (EngineHost.RegisterScene)");
        }

        // Destroys the scene's objects, builds the new scene, then wakes its objects in creation order.
        internal static void Load(int index)
        {
            CheckIndex(index);
            foreach (GameObject g in objects.ToArray().Where(g => !g.m_destroyed && g.m_transform.m_parent == null && !g.m_asset && !g.m_keep))
                DestroyNow(g);
            activeScene = index;
            Time.s_level = 0;
            building = true;
            try
            {
                scenes[index].build?.Invoke();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject g in objects.ToArray().Where(g => g.Live))
                WakeGO(g);
        }

        static void RunLoads()
        {
            while (loads.Count > 0)
            {
                var (index, op) = loads[0];
                // A load spends a frame halfway before it can activate, so its progress is seen.
                if (op.progress < 0.45f)
                {
                    // Progress takes only the fixed values 0.45, 0.9 and 1 in this stub, unlike
                    // Unity, where it climbs with the actual loading work before stopping at 0.9
                    // while allowSceneActivation is false.
                    op.progress = 0.45f;
                    return;
                }
                if (!op.allowSceneActivation)
                {
                    op.progress = 0.9f;
                    return;
                }
                loads.RemoveAt(0);
                Load(index);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        internal static void Frame(float dt)
        {
            Input.NextFrame();
            Time.frameCount++;
            // dt is used as given in this stub, unlike Unity, which caps deltaTime at
            // Time.maximumDeltaTime; a long frame here runs as many FixedUpdate steps as fit in
            // it, e.g. dt 1 with a 0.02 step and timeScale 1 gives 50.
            float delta = Time.s_delta = dt * Time.timeScale, step = Time.fixedDeltaTime;
            Time.s_time += delta;
            Time.s_level += delta;
            Time.s_unscaled += dt;
            Time.s_fixedAcc += delta;
            RunLoads();
            RunStarts();
            while (step > 0f && Time.s_fixedAcc + Eps >= step)
            {
                Time.s_fixedAcc -= step;
                Time.s_delta = step; // deltaTime reads fixedDeltaTime inside FixedUpdate, as in Unity
                try
                {
                    RunStarts();
                    Pass("FixedUpdate");
                    Physics.Step(step);
                }
                finally
                {
                    Time.s_delta = delta;
                }
            }
            RunStarts();
            Pass("Update");
            RunInvokes();
            RunCoroutines();
            Pass("LateUpdate");
            RunDestroys();
        }

        internal static PointerEventData Press(GameObject go, Vector2 position)
        {
            if (!presses.TryGetValue(go, out PointerEventData data))
                presses[go] = data = new PointerEventData(EventSystem.current) { position = position, pressPosition = position };
            data.position = position;
            return data;
        }

        internal static void Pointer<T>(GameObject go, Action<T> send)
        {
            for (Transform t = go.m_transform; t != null && go.Live; t = t.m_parent)
            {
                T[] handlers = t.m_go.m_components.Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).Cast<T>().ToArray();
                if (handlers.Length > 0)
                {
                    Array.ForEach(handlers, send);
                    return;
                }
            }
        }

        // OnTriggerEnter/Exit on both sides, each with the other's collider.
        internal static void Trigger(GameObject a, GameObject b, string name)
        {
            bool la = a.Live, lb = b.Live;
            // Each side gets the other object's first Collider in this stub, unlike Unity, which
            // passes the collider that actually touched, so objects with several colliders differ.
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (la)
                Contact(a, name, cb);
            if (lb)
                Contact(b, name, ca);
        }

        // Unloads everything (OnDisable/OnDestroy on live objects), then forgets all state.
        internal static Exception Reset()
        {
            Exception first = null;
            loads.Clear();
            building = false;
            foreach (GameObject g in objects.ToArray())
            {
                try
                {
                    if (!g.m_destroyed && g.m_transform.m_parent == null && !g.m_asset)
                        DestroyNow(g);
                }
                catch (Exception e)
                {
                    first = first ?? e;
                }
            }
            foreach (GameObject g in objects)
            {
                g.m_destroyed = true;
                g.m_components.ForEach(c => c.m_destroyed = true);
            }
            objects.Clear();
            behaviours.Clear();
            starts.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            scenes.Clear();
            presses.Clear();
            activeScene = -1;
            return first;
        }
    }
}
