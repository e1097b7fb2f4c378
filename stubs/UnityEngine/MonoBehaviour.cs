// Stand-in for UnityEngine.MonoBehaviour: script components with coroutines and Invoke, and the message lookup (Awake, Start, Update, SendMessageUpwards...) done by reflection as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        /// <summary>OnEnable was sent and OnDisable not yet: the script is active and enabled.</summary>
        internal bool m_EnabledSent;
        internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            return Coroutines.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null, false); }

        Coroutine StartCoroutine(string methodName, object value, bool hasValue)
        {
            MethodInfo mi = Messages.FindForCall(GetType(), methodName, value, hasValue);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = mi.GetParameters().Length == 1 ? new[] { value } : null;
            IEnumerator routine = (IEnumerator)mi.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);
            return Coroutines.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            if (ReferenceEquals(routine.m_Owner, this)) Coroutines.Stop(routine);
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in m_Coroutines.ToArray())
                if (c.m_MethodName == methodName) Coroutines.Stop(c);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in m_Coroutines.ToArray()) Coroutines.Stop(c);
        }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { EngineLoop.AddInvoke(this, methodName, time, -1f); }
        public void CancelInvoke(string methodName) { EngineLoop.CancelInvoke(this, methodName); }
    }

    /// <summary>Finds and calls Unity's messages by name on scripts (private, protected or public; inherited ones count).</summary>
    internal static class Messages
    {
        internal sealed class TypeMessages
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy,
                OnApplicationQuit;
        }

        static readonly Dictionary<Type, TypeMessages> s_Types = new Dictionary<Type, TypeMessages>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object s_Lock = new object();

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static TypeMessages For(Type t)
        {
            lock (s_Lock)
            {
                TypeMessages m;
                if (s_Types.TryGetValue(t, out m)) return m;
                m = new TypeMessages
                {
                    Awake = Find(t, "Awake", 0),
                    OnEnable = Find(t, "OnEnable", 0),
                    Start = Find(t, "Start", 0),
                    Update = Find(t, "Update", 0),
                    FixedUpdate = Find(t, "FixedUpdate", 0),
                    LateUpdate = Find(t, "LateUpdate", 0),
                    OnDisable = Find(t, "OnDisable", 0),
                    OnDestroy = Find(t, "OnDestroy", 0),
                    OnApplicationQuit = Find(t, "OnApplicationQuit", 0),
                };
                s_Types[t] = m;
                return m;
            }
        }

        /// <summary>The most derived instance method of that name with that many parameters, declared below MonoBehaviour.</summary>
        internal static MethodInfo Find(Type t, string name, int paramCount)
        {
            lock (s_Lock)
            {
                var key = (t, name, paramCount);
                MethodInfo found;
                if (s_Methods.TryGetValue(key, out found)) return found;
                for (Type c = t; c != null && c != typeof(MonoBehaviour) && c != typeof(Behaviour) && c != typeof(Component) && c != typeof(object); c = c.BaseType)
                {
                    foreach (var mi in c.GetMethods(Flags))
                    {
                        if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                        if (mi.GetParameters().Length != paramCount) continue;
                        found = mi;
                        break;
                    }
                    if (found != null) break;
                }
                s_Methods[key] = found;
                return found;
            }
        }

        /// <summary>With a value: a one-parameter method that accepts it, else a parameterless one. Without: parameterless only.</summary>
        internal static MethodInfo FindForCall(Type t, string name, object value, bool hasValue)
        {
            if (hasValue)
            {
                MethodInfo one = Find(t, name, 1);
                if (one != null)
                {
                    Type pt = one.GetParameters()[0].ParameterType;
                    if (value == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(value))
                        return one;
                }
            }
            return Find(t, name, 0);
        }

        /// <summary>Calls a message; exceptions are printed and swallowed, a returned IEnumerator runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour target, MethodInfo mi, object[] args)
        {
            if (mi == null) return;
            try
            {
                object result = mi.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, CultureInfo.InvariantCulture);
                if (result is IEnumerator routine && !target.m_Destroyed && target.m_GameObject != null && target.m_GameObject.m_ActiveInHierarchy)
                    Coroutines.Start(target, routine, mi.Name);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
            }
        }

        /// <summary>SendMessage: every script on an active object having the method (disabled scripts too, as Unity).</summary>
        internal static void Send(GameObject go, string methodName, object value, bool hasValue)
        {
            if (Object.IsNullOrDestroyed(go) || !go.m_ActiveInHierarchy || string.IsNullOrEmpty(methodName)) return;
            foreach (var c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                MethodInfo mi = FindForCall(mb.GetType(), methodName, value, hasValue);
                if (mi == null) continue;
                Call(mb, mi, mi.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }
    }
}
