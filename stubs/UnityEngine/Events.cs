// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners (persistent, inspector-set listeners do not exist here).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);
    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);

    public enum PersistentListenerMode { EventDefined = 0, Void = 1, Object = 2, Int = 3, Float = 4, String = 5, Bool = 6 }
    public enum UnityEventCallState { Off = 0, EditorAndRuntime = 1, RuntimeOnly = 2 }

    [Serializable]
    public abstract class UnityEventBase
    {
        public int GetPersistentEventCount() { return 0; }
        public Object GetPersistentTarget(int index) { return null; }
        public string GetPersistentMethodName(int index) { return ""; }
        public void SetPersistentListenerState(int index, UnityEventCallState state) { }
        public abstract void RemoveAllListeners();
        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
        public static MethodInfo GetValidMethodInfo(object obj, string functionName, Type[] argumentTypes)
        {
            return obj == null ? null : obj.GetType().GetMethod(functionName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, argumentTypes, null);
        }
    }

    /// <summary>Listeners run in the order added; one added or removed while the event runs takes effect next time.</summary>
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction> m_Calls = new List<UnityAction>();
        public UnityEvent() { }
        public void AddListener(UnityAction call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke() { foreach (var c in m_Calls.ToArray()) c(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public UnityEvent() { }
        public void AddListener(UnityAction<T0> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var c in m_Calls.ToArray()) c(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in m_Calls.ToArray()) c(arg0, arg1); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0, T1, T2>> m_Calls = new List<UnityAction<T0, T1, T2>>();
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1, T2> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2) { foreach (var c in m_Calls.ToArray()) c(arg0, arg1, arg2); }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2, T3> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0, T1, T2, T3>> m_Calls = new List<UnityAction<T0, T1, T2, T3>>();
        public UnityEvent() { }
        public void AddListener(UnityAction<T0, T1, T2, T3> call) { if (call != null) m_Calls.Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2, T3> call) { m_Calls.Remove(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0, T1 arg1, T2 arg2, T3 arg3) { foreach (var c in m_Calls.ToArray()) c(arg0, arg1, arg2, arg3); }
    }
}
