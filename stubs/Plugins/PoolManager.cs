// Stand-in for PoolManager (namespace PathologicalGames): named pools of reusable instances.
// PoolManager.Pools[name] gives the pool of that name, creating it (a GameObject "<name>Pool" in
// the current scene, as the scene would hold it) when there is none; Pools.Create(name) makes one
// explicitly. Spawn instantiates a prefab (or reuses a despawned instance of it), keeps it under
// the pool's own GameObject (or the given parent), activates it and sends OnSpawned to it and its
// children (with the pool as argument when the method takes one). Despawn sends OnDespawned,
// deactivates the instance and puts it back under the pool.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    public class SpawnPoolsDict
    {
        readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

        /// <summary>The pool of that name; made (in the current scene) when there is none.</summary>
        public SpawnPool this[string key]
        {
            get
            {
                SpawnPool pool;
                return TryGetValue(key, out pool) ? pool : Create(key);
            }
        }

        public bool TryGetValue(string poolName, out SpawnPool spawnPool)
        {
            if (pools.TryGetValue(poolName, out spawnPool) && spawnPool != null) return true;
            pools.Remove(poolName);
            spawnPool = null;
            return false;
        }

        public SpawnPool Create(string poolName)
        {
            var go = new GameObject(poolName + "Pool");
            return Create(poolName, go);
        }

        public SpawnPool Create(string poolName, GameObject owner)
        {
            var pool = owner.GetComponent<SpawnPool>();
            if (pool == null) pool = owner.AddComponent<SpawnPool>();
            pool.poolName = poolName;
            pools[poolName] = pool;
            return pool;
        }

        internal void Add(SpawnPool pool)
        {
            SpawnPool existing;
            if (TryGetValue(pool.poolName, out existing) && existing != pool) return; // the first of a name stays
            pools[pool.poolName] = pool;
        }

        internal void Remove(SpawnPool pool)
        {
            SpawnPool existing;
            if (pools.TryGetValue(pool.poolName, out existing) && ReferenceEquals(existing, pool)) pools.Remove(pool.poolName);
        }
    }

    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";

        readonly List<Transform> spawned = new List<Transform>();
        readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
        readonly Dictionary<Transform, List<Transform>> despawned = new Dictionary<Transform, List<Transform>>();
        readonly Dictionary<Transform, int> made = new Dictionary<Transform, int>();

        /// <summary>The pool's own transform, under which it keeps its instances.</summary>
        public Transform group { get { return transform; } }

        void Awake()
        {
            if (string.IsNullOrEmpty(poolName)) poolName = gameObject.name.Replace("Pool", "").Replace("(Clone)", "");
            PoolManager.Pools.Add(this);
        }

        void OnDestroy() { PoolManager.Pools.Remove(this); }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, Vector3.zero, Quaternion.identity, null); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot, Transform parent)
        {
            if (prefab == null)
            {
                Debug.LogError("SpawnPool " + poolName + ": Spawn with no prefab");
                return null;
            }
            Transform inst = null;
            List<Transform> free;
            if (despawned.TryGetValue(prefab, out free))
            {
                free.RemoveAll(t => t == null);
                if (free.Count > 0)
                {
                    inst = free[free.Count - 1];
                    free.RemoveAt(free.Count - 1);
                }
            }
            if (inst == null)
            {
                inst = UnityEngine.Object.Instantiate(prefab);
                int n;
                made.TryGetValue(prefab, out n);
                made[prefab] = ++n;
                inst.name = prefab.name + n.ToString("000");
                prefabOf[inst] = prefab;
            }
            inst.SetParent(parent != null ? parent : group, true);
            inst.position = pos;
            inst.rotation = rot;
            spawned.Add(inst);
            inst.gameObject.SetActive(true);
            Notify(inst, "OnSpawned");
            return inst;
        }

        public void Despawn(Transform instance)
        {
            if (instance == null || !spawned.Contains(instance))
            {
                Debug.LogError("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
                return;
            }
            spawned.Remove(instance);
            Transform prefab;
            if (!prefabOf.TryGetValue(instance, out prefab)) return;
            List<Transform> free;
            if (!despawned.TryGetValue(prefab, out free)) despawned[prefab] = free = new List<Transform>();
            free.Add(instance);
            Notify(instance, "OnDespawned");
            if (instance == null) return;
            instance.gameObject.SetActive(false);
            if (instance.parent != group) instance.SetParent(group, false);
        }

        public void DespawnAll()
        {
            foreach (var t in spawned.ToArray())
            {
                if (t == null) spawned.Remove(t);
                else Despawn(t);
            }
        }

        // Calls method name on every MonoBehaviour of the instance and its active children, with
        // this pool as argument when the method takes one (BroadcastMessage as PoolManager does).
        void Notify(Transform inst, string method)
        {
            foreach (var mb in inst.GetComponentsInChildren<MonoBehaviour>())
            {
                if (mb == null) continue;
                for (var type = mb.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
                {
                    MethodInfo m = null;
                    foreach (var cand in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (cand.Name != method) continue;
                        var ps = cand.GetParameters();
                        if (ps.Length == 0 || (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(typeof(SpawnPool)))) { m = cand; break; }
                    }
                    if (m == null) continue;
                    try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { this }); }
                    catch (TargetInvocationException e) { Debug.LogError(e.InnerException != null ? e.InnerException.ToString() : e.ToString()); }
                    break;
                }
            }
        }
    }
}
