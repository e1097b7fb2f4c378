// Stand-in for UnityEngine.GameObject: components, activation, tags/layers and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Only DontRequireReceiver exists in this stub; Unity's SendMessageOptions also has
    /// RequireReceiver, with the value 0.
    /// </summary>
    public enum SendMessageOptions { DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal bool m_ActiveInHierarchy;
        /// <summary>Made by the stand-in (stands in for scene/prefab content): GetComponent adds what is missing.</summary>
        internal bool m_IsBlank;
        /// <summary>How many stand-in-made levels lead to this object (0 for objects the code made).</summary>
        internal int m_AutoDepth;
        /// <summary>A prefab asset root: not part of the scene, gets no messages.</summary>
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        internal bool m_MarkedForDestroy;
        string m_Tag = "Untagged";

        internal struct Suspended { }

        public GameObject(string name)
        {
            Construct(name);
            m_ActiveInHierarchy = true;
        }

        /// <summary>Created not yet active in the hierarchy; EngineLoop.RefreshActive sends the messages later.</summary>
        internal GameObject(string name, Suspended s)
        {
            Construct(name);
            m_ActiveInHierarchy = false;
        }

        void Construct(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            EngineLoop.RegisterGameObject(this);
        }

        /// <summary>A blank (stand-in) object, child of parent (or a root), with its messages sent.</summary>
        internal static GameObject CreateBlank(string name, Transform parent, int autoDepth)
        {
            var go = new GameObject(name, new Suspended());
            go.m_IsBlank = true;
            go.m_AutoDepth = autoDepth;
            if (parent != null) go.m_Transform.AttachTo(parent);
            EngineLoop.RefreshActive(go);
            return go;
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any int is stored here, whereas Unity only accepts layers from 0 to 31 and reports an
        /// error for any other value.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag in this stub, whereas Unity rejects a tag that is not
        /// defined in its tag manager.
        /// </summary>
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy { get { return m_ActiveInHierarchy; } }

        public void SetActive(bool value)
        {
            // A destroyed object silently ignores the call here, whereas Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (m_Destroyed || m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            EngineLoop.RefreshActive(this);
        }

        public void SetActiveRecursively(bool state)
        {
            if (m_Destroyed) return;
            SetActiveSelfDeep(m_Transform, state);
            EngineLoop.RefreshActive(this);
        }

        static void SetActiveSelfDeep(Transform t, bool state)
        {
            t.m_GameObject.m_ActiveSelf = state;
            foreach (var c in t.m_Children.ToArray()) SetActiveSelfDeep(c, state);
        }

        /// <summary>activeSelf of this object and of every parent (also inside a prefab asset).</summary>
        internal bool ActiveChain
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        internal GameObject Root { get { Transform t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject; } }

        /// <summary>In the scene: not destroyed and not part of a prefab asset.</summary>
        internal bool InScene { get { return !m_Destroyed && !Root.m_IsAsset; } }

        // ---- components ----

        public Component AddComponent(Type componentType)
        {
            return EngineLoop.AddComponentInternal(this, componentType);
        }

        public T AddComponent<T>() where T : Component
        {
            return AddComponent(typeof(T)) as T;
        }

        internal Component GetComponentNoAdd(Type type)
        {
            if (type == null) return null;
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(Type type)
        {
            Component c = GetComponentNoAdd(type);
            // On a blank object, a missing component is created and returned, whereas Unity's
            // GetComponent returns null when no such component exists.
            if (c == null && m_IsBlank) c = Blank.AddForBlank(this, type);
            return c;
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T t ? t : default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (var c in m_Components)
                if (!c.m_Destroyed && c is T t) results.Add(t);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component c = FindInChildren(m_Transform, type, includeInactive);
            // As with GetComponent, a blank object gets the component added here, whereas Unity
            // returns null when nothing in the children matches.
            if (c == null && m_IsBlank) c = Blank.AddForBlank(this, type);
            return c;
        }

        static Component FindInChildren(Transform t, Type type, bool includeInactive)
        {
            GameObject go = t.m_GameObject;
            if (includeInactive || go.ActiveChain)
            {
                Component c = go.GetComponentNoAdd(type);
                if (c != null) return c;
            }
            foreach (var child in t.m_Children)
            {
                if (child.m_GameObject.m_Destroyed) continue;
                Component c = FindInChildren(child, type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return GetComponentInChildren(typeof(T), includeInactive) is T t ? t : default(T);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var list = new List<Component>();
            CollectInChildren(m_Transform, type, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren(Transform t, Type type, bool includeInactive, List<Component> list)
        {
            GameObject go = t.m_GameObject;
            if (go.m_Destroyed) return;
            if (includeInactive || go.ActiveChain)
                foreach (var c in go.m_Components)
                    if (!c.m_Destroyed && type.IsInstanceOfType(c)) list.Add(c);
            foreach (var child in t.m_Children) CollectInChildren(child, type, includeInactive, list);
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            var list = new List<Component>();
            CollectInChildren(m_Transform, typeof(T), includeInactive, list);
            foreach (var c in list) if (c is T t) results.Add(t);
        }

        public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }
        /// <summary>
        /// includeInactive is ignored, so inactive parents are always searched, whereas Unity by
        /// default skips components on inactive objects.
        /// </summary>
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                Component c = t.m_GameObject.GetComponentNoAdd(type);
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return GetComponentInParent(typeof(T)) is T t ? t : default(T); }

        // ---- messages ----

        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendUpwards(methodName, null, false); }

        void SendUpwards(string methodName, object value, bool hasValue)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
                Messages.Send(t.m_GameObject, methodName, value, hasValue);
        }

        // ---- scene search ----
    }
}
