// Stand-in for UnityEngine.Events: UnityAction delegates and UnityEvent with runtime listeners (persistent, inspector-set listeners do not exist here).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        public abstract void RemoveAllListeners();
        public override string ToString() { return base.ToString() + " " + GetType().FullName; }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public UnityEvent() { }
        public override void RemoveAllListeners() { }
        public void Invoke() { }
    }

    /// <summary>Listeners run in the order added; one added or removed while the event runs takes effect next time.</summary>
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public UnityEvent() { }
        public void AddListener(UnityAction<T0> call) { if (call != null) m_Calls.Add(call); }
        public override void RemoveAllListeners() { m_Calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (var c in m_Calls.ToArray()) c(arg0); }
    }
}
