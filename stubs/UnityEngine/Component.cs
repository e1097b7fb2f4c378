// Stand-in for UnityEngine.Component and Behaviour: the parts attached to a GameObject.
namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject != null ? m_GameObject.m_Transform : null; } }

        internal override string GetNameInternal() { return m_GameObject != null ? m_GameObject.name : base.GetNameInternal(); }
        internal override void SetNameInternal(string value)
        {
            if (m_GameObject != null) m_GameObject.name = value; else base.SetNameInternal(value);
        }

        public bool CompareTag(string tag) { return m_GameObject.CompareTag(tag); }

        /// <summary>Called when an engine (non-script) component is attached; scripts get their messages instead.</summary>
        internal virtual void OnAttachedInternal() { }
        /// <summary>Called when an engine (non-script) component is destroyed.</summary>
        internal virtual void OnDestroyedInternal() { }
        /// <summary>Per-frame work of an engine component registered in EngineLoop.s_EngineUpdated (particles, audio).</summary>
        internal virtual void EngineUpdateInternal() { }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
        public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb) EngineLoop.OnEnabledChanged(mb);
            }
        }
    }
}
