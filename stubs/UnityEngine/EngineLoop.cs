// Stand-in for Unity's player loop (non-Unity entry points): EngineLoop.Tick runs one frame in Unity's order; the object registry, activation messages, Destroy and Invoke live here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Not part of Unity: the host and the tests drive the engine through this class from one thread.
    /// Tick(deltaTime) runs a frame: actions posted from other threads, a pending scene load, Start of new scripts,
    /// FixedUpdate, Update, Invoke, coroutines, particles, LateUpdate, end-of-frame coroutines, then Destroy.
    /// </summary>
    public static class EngineLoop
    {
        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> s_EngineUpdated = new List<Component>();
        static readonly ConcurrentQueue<Action> s_Posted = new ConcurrentQueue<Action>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_DelayedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static bool s_InTick;
        static bool s_QuitRequested;
        static bool s_QuitSent;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
            public bool cancelled;
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Tick(float deltaTime)
        {
            if (s_InTick) throw new InvalidOperationException("EngineLoop.Tick is not re-entrant.");
            s_InTick = true;
            try
            {
                Time.Advance(deltaTime);
                Input.BeginFrame();
                RunPosted();
                SceneManagement.SceneManager.ProcessPendingLoad();
                RunStarts();

                // Each Tick runs exactly one FixedUpdate pass, whatever deltaTime is. Unity runs
                // FixedUpdate zero or more times per frame to keep pace with Time.fixedDeltaTime,
                // and follows each run with a physics step, which this loop does not have.
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (!Ready(mb)) continue;
                    Messages.Call(mb, Messages.For(mb.GetType()).FixedUpdate, null);
                }
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (!Ready(mb)) continue;
                    Messages.Call(mb, Messages.For(mb.GetType()).Update, null);
                }
                RunInvokes();
                Coroutines.RunPass();
                foreach (var c in s_EngineUpdated.ToArray())
                {
                    if (c.m_Destroyed) continue;
                    try { c.EngineUpdateInternal(); }
                    catch (Exception e) { Debug.LogException(e, c); }
                }
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (!Ready(mb)) continue;
                    Messages.Call(mb, Messages.For(mb.GetType()).LateUpdate, null);
                }
                // Unity runs this pass after the frame has been rendered. Nothing is rendered
                // here, so it follows LateUpdate at once.
                Coroutines.RunEndOfFramePass();
                if (s_QuitRequested && !s_QuitSent) SendQuit();
                RunDestroys();
            }
            finally
            {
                s_InTick = false;
            }
        }

        /// <summary>Queues an action (from any thread) to run on the loop's thread at the start of the next Tick.</summary>
        public static void Post(Action action)
        {
            if (action != null) s_Posted.Enqueue(action);
        }

        /// <summary>Ends the application as Unity does: OnApplicationQuit to every active script (once), Application.HasQuit set.</summary>
        public static void Quit()
        {
            // Unity's Application.Quit closes the player and is ignored in the Editor. Here the
            // process keeps running, and Tick can still be called after Quit.
            Application.MarkQuit();
            if (!s_QuitSent) SendQuit();
        }

        internal static void RequestQuit() { s_QuitRequested = true; }

        static void SendQuit()
        {
            s_QuitSent = true;
            foreach (var mb in s_Behaviours.ToArray())
                if (!mb.m_Destroyed && mb.m_EnabledSent)
                    Messages.Call(mb, Messages.For(mb.GetType()).OnApplicationQuit, null);
        }

        /// <summary>For tests: destroys every object (DontDestroyOnLoad ones and prefab assets too) at once, clears
        /// pending loads, coroutines, invokes, posted actions, the Resources cache and Input, and puts Time back to 0.
        /// Scene registrations stay.</summary>
        public static void Reset()
        {
            if (s_InTick) throw new InvalidOperationException("EngineLoop.Reset cannot run inside Tick.");
            for (int round = 0; round < 8 && s_GameObjects.Count > 0; round++)
            {
                foreach (var go in s_GameObjects.ToArray())
                    if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
                s_GameObjects.RemoveAll(g => g.m_Destroyed);
            }
            foreach (var go in s_GameObjects) { go.m_Destroyed = true; foreach (var c in go.m_Components) c.m_Destroyed = true; }
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            s_EngineUpdated.Clear();
            Coroutines.Clear();
            s_Invokes.Clear();
            s_PendingDestroy.Clear();
            s_DelayedDestroy.Clear();
            Action ignored;
            while (s_Posted.TryDequeue(out ignored)) { }
            s_QuitRequested = false;
            s_QuitSent = false;
            SceneManagement.SceneManager.ResetState();
            Resources.ClearCache();
            Input.ResetState();
            Time.ResetState();
            Application.ResetState();
        }

        // ---------------------------------------------------------------- frame phases

        /// <summary>Update, FixedUpdate and LateUpdate go to scripts that are active, enabled and started.</summary>
        static bool Ready(MonoBehaviour mb)
        {
            return !mb.m_Destroyed && mb.m_EnabledSent && mb.m_Started;
        }

        static void RunPosted()
        {
            int n = s_Posted.Count;
            Action a;
            for (int i = 0; i < n && s_Posted.TryDequeue(out a); i++)
            {
                try { a(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>Start for every active and enabled script not started yet; scripts made by a Start are started in the same frame.</summary>
        static void RunStarts()
        {
            for (int round = 0; round < 16; round++)
            {
                bool any = false;
                foreach (var mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Destroyed || !mb.m_EnabledSent || mb.m_Started) continue;
                    any = true;
                    mb.m_Started = true;
                    Messages.Call(mb, Messages.For(mb.GetType()).Start, null);
                }
                if (!any) break;
            }
        }

        static void RunInvokes()
        {
            if (s_Invokes.Count == 0) return;
            float now = Time.time;
            var due = new List<InvokeEntry>();
            foreach (var e in s_Invokes) if (!e.cancelled && e.time <= now) due.Add(e);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (var e in due)
            {
                if (e.cancelled) continue;
                if (Object.IsNullOrDestroyed(e.owner)) { e.cancelled = true; continue; }
                if (e.repeat > 0f) e.time += e.repeat; else e.cancelled = true;
                MethodInfo mi = Messages.Find(e.owner.GetType(), e.method, 0);
                if (mi == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    e.cancelled = true;
                    continue;
                }
                Messages.Call(e.owner, mi, null);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        static void RunDestroys()
        {
            float now = Time.time;
            for (int i = s_DelayedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_DelayedDestroy[i].Value <= now)
                {
                    s_PendingDestroy.Add(s_DelayedDestroy[i].Key);
                    s_DelayedDestroy.RemoveAt(i);
                }
            }
            for (int round = 0; round < 16 && s_PendingDestroy.Count > 0; round++)
            {
                var batch = s_PendingDestroy.ToArray();
                s_PendingDestroy.Clear();
                foreach (var o in batch)
                    if (!Object.IsNullOrDestroyed(o)) DestroyNow(o);
            }
        }

        // ---------------------------------------------------------------- registry

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            foreach (var go in s_GameObjects.ToArray())
                if (go.InScene) yield return go;
        }

        internal static IEnumerable<GameObject> SceneRoots()
        {
            foreach (var go in s_GameObjects.ToArray())
                if (!go.m_Destroyed && go.m_Transform.m_Parent == null && !go.m_IsAsset) yield return go;
        }

        internal static IEnumerable<Object> EnumerateSceneObjects(Type type, bool includeInactive)
        {
            if (type == null) yield break;
            bool wantGo = type.IsAssignableFrom(typeof(GameObject));
            foreach (var go in AllSceneObjects())
            {
                if (!includeInactive && !go.m_ActiveInHierarchy) continue;
                if (wantGo) { yield return go; continue; }
                foreach (var c in go.m_Components.ToArray())
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // ---------------------------------------------------------------- components and activation

        internal static Component AddComponentInternal(GameObject go, Type type)
        {
            if (Object.IsNullOrDestroyed(go)) return null;
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.IsGenericTypeDefinition)
            {
                Debug.LogError("AddComponent asking for invalid type " + (type == null ? "null" : type.FullName));
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + go.name + " because such a component is already added to the game object!");
                return null;
            }
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && !req.IsAbstract && typeof(Component).IsAssignableFrom(req) && !typeof(Transform).IsAssignableFrom(req) && go.GetComponentNoAdd(req) == null)
                        AddComponentInternal(go, req);
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && go.GetComponentNoAdd(type) != null)
            {
                Debug.LogError("Can't add '" + type.Name + "' to " + go.name + " because a '" + type.Name + "' is already added to the game object!");
                return null;
            }

            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor == null)
            {
                Debug.LogError("AddComponent: " + type.FullName + " has no parameterless constructor.");
                return null;
            }
            Component c;
            try { c = (Component)ctor.Invoke(BindingFlags.DoNotWrapExceptions, null, null, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            try { Blank.FillSerializedFields(c); }
            catch (Exception e) { Debug.LogException(e); }
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Add(mb);
                if (go.m_ActiveInHierarchy && !mb.m_Destroyed) ActivateBehaviour(mb);
            }
            else c.OnAttachedInternal();
            return c;
        }

        static void ActivateBehaviour(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Messages.Call(mb, Messages.For(mb.GetType()).Awake, null);
            }
            if (mb.m_Destroyed || !mb.m_GameObject.m_ActiveInHierarchy) return;
            if (mb.m_Enabled && !mb.m_EnabledSent)
            {
                mb.m_EnabledSent = true;
                Messages.Call(mb, Messages.For(mb.GetType()).OnEnable, null);
            }
        }

        static void DeactivateBehaviour(MonoBehaviour mb)
        {
            if (mb.m_EnabledSent)
            {
                mb.m_EnabledSent = false;
                Messages.Call(mb, Messages.For(mb.GetType()).OnDisable, null);
            }
            Coroutines.StopAllOf(mb);
        }

        internal static void OnEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || mb.m_GameObject == null || !mb.m_GameObject.m_ActiveInHierarchy || !mb.m_Awoken) return;
            if (mb.m_Enabled && !mb.m_EnabledSent)
            {
                mb.m_EnabledSent = true;
                Messages.Call(mb, Messages.For(mb.GetType()).OnEnable, null);
            }
            else if (!mb.m_Enabled && mb.m_EnabledSent)
            {
                mb.m_EnabledSent = false;
                Messages.Call(mb, Messages.For(mb.GetType()).OnDisable, null);
            }
        }

        /// <summary>Brings go and its children to their activeInHierarchy and sends Awake/OnEnable/OnDisable on each change.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go.m_Destroyed) return;
            Transform p = go.m_Transform.m_Parent;
            bool now = go.m_ActiveSelf && (p == null ? !go.m_IsAsset : p.m_GameObject.m_ActiveInHierarchy && !p.m_GameObject.m_Destroyed);
            if (now != go.m_ActiveInHierarchy)
            {
                go.m_ActiveInHierarchy = now;
                foreach (var c in go.m_Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                    if (now)
                    {
                        if (!go.m_ActiveInHierarchy) break;
                        ActivateBehaviour(mb);
                    }
                    else DeactivateBehaviour(mb);
                }
            }
            foreach (var child in go.m_Transform.m_Children.ToArray())
                if (ReferenceEquals(child.m_Parent, go.m_Transform)) RefreshActive(child.m_GameObject);
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_DelayedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
                return;
            }
            if (obj is GameObject go)
            {
                if (go.m_MarkedForDestroy) return;
                go.m_MarkedForDestroy = true;
            }
            s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNullOrDestroyed(obj)) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void CollectHierarchy(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (var c in t.m_Children) if (!c.m_GameObject.m_Destroyed) CollectHierarchy(c, list);
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed) return;
            var all = new List<GameObject>();
            CollectHierarchy(go.m_Transform, all);
            foreach (var g in all)
            {
                if (!g.m_ActiveInHierarchy) continue;
                g.m_ActiveInHierarchy = false;
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed) DeactivateBehaviour(mb);
            }
            foreach (var g in all)
                foreach (var c in g.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken)
                        Messages.Call(mb, Messages.For(mb.GetType()).OnDestroy, null);
            foreach (var g in all)
            {
                g.m_Destroyed = true;
                g.m_ActiveInHierarchy = false;
                foreach (var c in g.m_Components)
                {
                    if (c.m_Destroyed) continue;
                    c.m_Destroyed = true;
                    if (c is MonoBehaviour mb) { Coroutines.StopAllOf(mb); CancelInvoke(mb, null); }
                    else if (!(c is Transform))
                    {
                        try { c.OnDestroyedInternal(); } catch (Exception e) { Debug.LogException(e); }
                    }
                }
            }
            Transform parent = go.m_Transform.m_Parent;
            if (parent != null) parent.m_Children.Remove(go.m_Transform);
            go.m_Transform.m_Parent = null;
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_EngineUpdated.RemoveAll(c => c.m_Destroyed);
        }

        static void DestroyComponent(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_EnabledSent)
                {
                    mb.m_EnabledSent = false;
                    Messages.Call(mb, Messages.For(mb.GetType()).OnDisable, null);
                }
                if (mb.m_Awoken) Messages.Call(mb, Messages.For(mb.GetType()).OnDestroy, null);
                Coroutines.StopAllOf(mb);
                CancelInvoke(mb, null);
                mb.m_Destroyed = true;
                s_Behaviours.Remove(mb);
            }
            else
            {
                c.m_Destroyed = true;
                try { c.OnDestroyedInternal(); } catch (Exception e) { Debug.LogException(e); }
                s_EngineUpdated.Remove(c);
            }
            if (go != null) go.m_Components.Remove(c);
        }

        // ---------------------------------------------------------------- Invoke

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            if (Object.IsNullOrDestroyed(owner) || string.IsNullOrEmpty(method)) return;
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + Math.Max(0f, delay), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (var e in s_Invokes)
                if (ReferenceEquals(e.owner, owner) && (method == null || e.method == method)) e.cancelled = true;
        }
    }
}
