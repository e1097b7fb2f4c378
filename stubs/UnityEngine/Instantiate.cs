// Stand-in for Unity's Object.Instantiate: deep clone of a GameObject hierarchy with its components, references inside the hierarchy pointing at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const int MaxDepth = 8;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool setPose, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNullOrDestroyed(original))
                throw new ArgumentException("The Object you want to instantiate is null.");

            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component comp) srcGo = comp.m_GameObject;
            if (srcGo == null)
            {
                // An object that is neither a GameObject nor a Component is copied by
                // ShallowCloneInternal, without the remapping and deep copies that CopyFields
                // gives component fields, whereas Unity copies such an object's serialized fields
                // as it does a component's.
                Object copy = original.ShallowCloneInternal();
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject rootClone = CloneHierarchy(srcGo.m_Transform, null, map);
            foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                if (pair.Key is Component srcComp && !(srcComp is Transform))
                    CopyFields(srcComp, (Component)pair.Value, map);

            rootClone.name = srcGo.name + "(Clone)";
            Transform rt = rootClone.m_Transform;
            Transform st = srcGo.m_Transform;
            if (parent != null)
            {
                rt.AttachTo(parent);
                if (worldSpace && !setPose) { rt.position = st.position; rt.rotation = st.rotation; }
            }
            else if (!setPose && st.m_Parent != null)
            {
                // a child cloned to the root keeps its place in the world
                rt.m_LocalPosition = st.position; rt.m_LocalRotation = st.rotation; rt.m_LocalScale = st.lossyScale;
            }
            if (setPose)
            {
                rt.position = position;
                rt.rotation = rotation;
            }
            EngineLoop.RefreshActive(rootClone);

            if (original is GameObject) return rootClone;
            Object result;
            return map.TryGetValue(original, out result) ? result : rootClone;
        }

        static GameObject CloneHierarchy(Transform src, Transform cloneParent, Dictionary<Object, Object> map)
        {
            GameObject sg = src.m_GameObject;
            var g = new GameObject(sg.name, new GameObject.Suspended());
            g.m_ActiveSelf = sg.m_ActiveSelf;
            g.layer = sg.layer;
            g.tag = sg.tag;
            g.m_IsBlank = sg.m_IsBlank;
            g.m_AutoDepth = sg.m_AutoDepth;
            g.hideFlags = sg.hideFlags;
            Transform t = g.m_Transform;
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            if (cloneParent != null) t.AttachTo(cloneParent);
            map[sg] = g;
            map[src] = t;

            foreach (var c in sg.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component nc = NewComponentLike(c);
                nc.m_GameObject = g;
                g.m_Components.Add(nc);
                map[c] = nc;
            }
            foreach (var child in src.m_Children)
                if (!child.m_Destroyed) CloneHierarchy(child, t, map);

            foreach (var nc in g.m_Components)
            {
                if (nc is MonoBehaviour mb) EngineLoop.s_Behaviours.Add(mb);
                else if (!(nc is Transform)) nc.OnAttachedInternal();
            }
            return g;
        }

        /// <summary>Built by the component's constructor (its own field initialisers, as Unity's clone); copied whole only without one.</summary>
        static Component NewComponentLike(Component c)
        {
            Type t = c.GetType();
            Component nc = null;
            ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (ctor != null)
            {
                try { nc = (Component)ctor.Invoke(null); }
                catch (Exception e) { Debug.LogException(e); nc = null; }
            }
            if (nc == null)
            {
                nc = (Component)c.ShallowCloneInternal();
                if (nc is MonoBehaviour m)
                {
                    m.m_Awoken = false; m.m_Started = false; m.m_EnabledSent = false;
                    typeof(MonoBehaviour).GetField("m_Coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m, new List<Coroutine>());
                }
            }
            if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
            nc.hideFlags = c.hideFlags;
            return nc;
        }

        /// <summary>Unity's rule for the clone's fields: values, strings and object references are copied (references
        /// into the cloned hierarchy go to the clones); serialized arrays, lists and plain [Serializable] objects are
        /// copied deeply; other non-serialized references keep the new instance's own value.</summary>
        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            foreach (var f in SerializedFields.All(src.GetType()))
            {
                object v = f.GetValue(src);
                object nv;
                if (TryCopyValue(f, v, map, false, out nv)) f.SetValue(dst, nv);
            }
        }

        static bool TryCopyValue(FieldInfo f, object v, Dictionary<Object, Object> map, bool nested, out object result)
        {
            result = null;
            if (v == null) return true;
            Type ft = f.FieldType;
            // A struct field is copied as one value, so an array or list held inside the struct
            // stays shared between the clone and the source, whereas Unity's serialized copy gives
            // the clone its own.
            if (ft.IsValueType || v is string) { result = v; return true; }
            if (v is Object o) { result = Remap(o, map); return true; }
            if (v is Delegate d)
            {
                if (!nested) return false;
                result = RemapDelegate(d, map);
                return true;
            }
            bool serialized = nested || SerializedFields.IsSerialized(f);
            if (serialized && IsDeepCopyable(v.GetType()))
            {
                result = DeepCopy(v, map, 0);
                return true;
            }
            return false;
        }

        static bool IsDeepCopyable(Type t)
        {
            return t.IsArray || SerializedFields.IsListType(t) || SerializedFields.IsPlainDataType(t);
        }

        static Object Remap(Object o, Dictionary<Object, Object> map)
        {
            Object r;
            return map.TryGetValue(o, out r) ? r : o;
        }

        static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
        {
            Delegate result = null;
            foreach (Delegate part in d.GetInvocationList())
            {
                Delegate np = part;
                if (part.Target is Object to && map.TryGetValue(to, out Object nt) && !part.Method.IsStatic)
                {
                    try { np = Delegate.CreateDelegate(part.GetType(), nt, part.Method); } catch { np = part; }
                }
                result = Delegate.Combine(result, np);
            }
            return result;
        }

        static object DeepCopy(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return Remap(o, map);
            if (v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Delegate d) return RemapDelegate(d, map);
            if (depth > MaxDepth) return v;
            Type t = v.GetType();
            if (t.IsArray)
            {
                var src = (Array)v;
                // A multidimensional array is copied shallowly and assigned to the clone, whereas
                // Unity does not serialize such arrays and leaves the new instance's own value.
                if (src.Rank != 1) return src.Clone();
                var dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(DeepCopy(src.GetValue(i), map, depth + 1), i);
                return dst;
            }
            if (SerializedFields.IsListType(t))
            {
                var src = (IList)v;
                var dst = (IList)Activator.CreateInstance(t, src.Count);
                foreach (var item in src) dst.Add(DeepCopy(item, map, depth + 1));
                return dst;
            }
            if (!SerializedFields.IsPlainDataType(t)) return v;
            object copy;
            ConstructorInfo ctor = t.IsValueType ? null : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            try { copy = ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t); }
            catch { copy = RuntimeHelpers.GetUninitializedObject(t); }
            foreach (var f in SerializedFields.All(t))
            {
                object fv = f.GetValue(v);
                object nv;
                if (fv == null) { f.SetValue(copy, null); continue; }
                if (f.FieldType.IsValueType && !(fv is IEnumerable)) { f.SetValue(copy, fv); continue; }
                nv = DeepCopy(fv, map, depth + 1);
                f.SetValue(copy, nv);
            }
            return copy;
        }
    }
}
