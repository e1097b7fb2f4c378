// Stand-in for the content of Unity's scenes and prefabs: blank objects, components added on demand, and serialized fields filled the way a saved scene would fill them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Which fields Unity serializes: public ones, or private/protected with [SerializeField];
    /// never static, const, readonly or [NonSerialized]. Declared on the type and its bases, base first,
    /// stopping at the engine's own base classes.</summary>
    internal static class SerializedFields
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> s_All = new Dictionary<Type, FieldInfo[]>();
        static readonly object s_Lock = new object();

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static bool IsEngineBase(Type t)
        {
            return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(ValueType);
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
            if (f.IsPublic) return true;
            return f.IsDefined(typeof(SerializeField), false);
        }

        /// <summary>Every instance field below the engine base classes, base first.</summary>
        internal static FieldInfo[] All(Type t)
        {
            lock (s_Lock)
            {
                FieldInfo[] r;
                if (s_All.TryGetValue(t, out r)) return r;
                var chain = new List<Type>();
                for (Type c = t; c != null && !IsEngineBase(c); c = c.BaseType) chain.Add(c);
                chain.Reverse();
                var list = new List<FieldInfo>();
                foreach (var c in chain)
                    foreach (var f in c.GetFields(Flags))
                        if (!f.IsStatic && !f.IsLiteral) list.Add(f);
                r = list.ToArray();
                s_All[t] = r;
                return r;
            }
        }

        internal static FieldInfo[] Get(Type t)
        {
            lock (s_Lock)
            {
                FieldInfo[] r;
                if (s_Serialized.TryGetValue(t, out r)) return r;
                var list = new List<FieldInfo>();
                foreach (var f in All(t)) if (IsSerialized(f)) list.Add(f);
                r = list.ToArray();
                s_Serialized[t] = r;
                return r;
            }
        }

        internal static bool IsListType(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        }

        /// <summary>A class or struct of the game's (not the runtime library's, not a Unity object, not a delegate).</summary>
        internal static bool IsPlainDataType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer) return false;
            if (t.IsInterface || t.IsAbstract || t.IsArray || t.IsGenericTypeDefinition) return false;
            if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
            string ns = t.Namespace ?? "";
            if (ns == "System" || ns.StartsWith("System.") || ns == "Microsoft" || ns.StartsWith("Microsoft.")) return false;
            return true;
        }
    }

    /// <summary>Blank objects and the scene-like filling of a new component's serialized fields.</summary>
    internal static class Blank
    {
        /// <summary>Fields are filled with blank children only on objects fewer than this many stand-in levels deep.</summary>
        internal const int MaxFillDepth = 3;
        /// <summary>Past this many blank objects in a row, GetComponent stops adding (a guard against endless chains).</summary>
        internal const int MaxBlankChain = 24;
        static bool s_ChainWarned;

        internal static bool CanAutoAdd(Type type)
        {
            return type != null && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && !type.IsGenericTypeDefinition && !typeof(Transform).IsAssignableFrom(type)
                && type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour);
        }

        /// <summary>GetComponent on a blank object that lacks the component: the scene would have had it, so add it.</summary>
        internal static Component AddForBlank(GameObject go, Type type)
        {
            if (!CanAutoAdd(type) || go.m_Destroyed) return null;
            int chain = 0;
            for (Transform t = go.m_Transform; t != null && t.m_GameObject.m_IsBlank; t = t.m_Parent) chain++;
            if (chain > MaxBlankChain)
            {
                if (!s_ChainWarned) { s_ChainWarned = true; Debug.LogWarning("Blank objects nest too deep at '" + go.name + "'; no more components are added on demand."); }
                return null;
            }
            return go.AddComponent(type);
        }

        static bool IsFillableComponentType(Type ft)
        {
            if (ft == typeof(GameObject) || ft == typeof(Transform)) return true;
            return CanAutoAdd(ft);
        }

        /// <summary>Before Awake: what a saved scene gives a component. A null field of GameObject, Transform or a
        /// concrete component type gets a blank child named after the field; null arrays and lists become empty,
        /// null strings "", a null AnimationCurve a linear 0..1 ramp, and null plain [Serializable] objects new instances.</summary>
        internal static void FillSerializedFields(Component c)
        {
            if (c is Transform) return;
            Type ct = c.GetType();
            if (ct.Assembly == typeof(Object).Assembly && !(c is MonoBehaviour)) return;
            GameObject go = c.m_GameObject;
            foreach (var f in SerializedFields.Get(ct))
            {
                Type ft = f.FieldType;
                object value;
                try { value = f.GetValue(c); } catch { continue; }
                if (IsFillableComponentType(ft))
                {
                    if (!Object.IsNullOrDestroyed(value as Object)) continue;
                    if (go.m_AutoDepth >= MaxFillDepth) continue;
                    if (ft.IsAssignableFrom(ct)) continue; // own type or a base of it: would recurse
                    Object filled = MakeChildFor(go, f.Name, ft);
                    if (filled != null) f.SetValue(c, filled);
                    continue;
                }
                if (value != null) continue;
                object def = DefaultSerializedValue(ft, 0);
                if (def != null) f.SetValue(c, def);
            }
        }

        static Object MakeChildFor(GameObject owner, string fieldName, Type ft)
        {
            Transform existing = owner.m_Transform.FindDirectChild(fieldName);
            GameObject child = existing != null ? existing.m_GameObject : GameObject.CreateBlank(fieldName, owner.m_Transform, owner.m_AutoDepth + 1);
            if (ft == typeof(GameObject)) return child;
            if (ft == typeof(Transform)) return child.m_Transform;
            if (child.m_Destroyed) return null;
            return child.GetComponentNoAdd(ft) ?? child.AddComponent(ft);
        }

        /// <summary>The value a scene holds for an unset serialized field: empty array/list, "", a new plain object.</summary>
        internal static object DefaultSerializedValue(Type ft, int depth)
        {
            if (ft == typeof(string)) return "";
            // a scene's curve is drawn by hand; a straight 0..1 ramp stands in for it
            if (ft == typeof(AnimationCurve)) return AnimationCurve.Linear(0f, 0f, 1f, 1f);
            if (ft.IsArray && ft.GetArrayRank() == 1) return Array.CreateInstance(ft.GetElementType(), 0);
            if (SerializedFields.IsListType(ft)) return Activator.CreateInstance(ft);
            if (depth < 5 && !ft.IsValueType && SerializedFields.IsPlainDataType(ft) && ft.IsDefined(typeof(SerializableAttribute), false))
            {
                ConstructorInfo ctor = ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) return null;
                object o;
                try { o = ctor.Invoke(null); } catch { return null; }
                foreach (var f in SerializedFields.Get(ft))
                {
                    if (f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                    if (f.GetValue(o) != null) continue;
                    if (f.FieldType == ft) continue;
                    object v = DefaultSerializedValue(f.FieldType, depth + 1);
                    if (v != null) f.SetValue(o, v);
                }
                return o;
            }
            return null;
        }
    }
}
