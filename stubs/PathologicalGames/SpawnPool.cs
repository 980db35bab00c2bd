// Stands in for PathologicalGames SpawnPool: a pool of reusable prefab instances, registered in
// PoolManager.Pools under its GameObject's name while it lives.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class SpawnPool : MonoBehaviour
    {
        /// <summary>The prefab pools the game's pool managers list (they check it before adding one).</summary>
        public List<PrefabPool> _perPrefabPoolOptions = new List<PrefabPool>();

        private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

        private void Awake()
        {
            PoolManager.Pools[name] = this;
        }

        private void OnDestroy()
        {
            SpawnPool registered;
            if (PoolManager.Pools.TryGetValue(name, out registered) && ReferenceEquals(registered, this))
            {
                PoolManager.Pools.Remove(name);
            }
        }

        /// <summary>
        /// Adds a prefab's pool and makes its preloadAmount instances. A prefab already pooled here
        /// keeps its existing pool and instances.
        /// </summary>
        public void CreatePrefabPool(PrefabPool prefabPool)
        {
            if (GetPrefabPool(prefabPool.PrefabName) != null)
            {
                return;
            }
            prefabPool.spawnPool = this;
            prefabPools.Add(prefabPool);
            prefabPool.Preload();
        }

        /// <summary>
        /// Gives an active instance of the named prefab, a despawned one reused or a new one,
        /// as a child of this pool; null when no pool holds that prefab.
        /// </summary>
        public Transform Spawn(string prefabName)
        {
            PrefabPool prefabPool = GetPrefabPool(prefabName);
            return prefabPool == null ? null : prefabPool.Spawn();
        }

        /// <summary>Deactivates an instance and keeps it under this pool for reuse.</summary>
        public void Despawn(Transform instance)
        {
            foreach (PrefabPool prefabPool in prefabPools)
            {
                if (prefabPool.Despawn(instance))
                {
                    return;
                }
            }
            // Not out of this pool (spawned from another pool or never spawned): it is only hidden.
            instance.gameObject.SetActive(false);
        }

        private PrefabPool GetPrefabPool(string prefabName)
        {
            foreach (PrefabPool prefabPool in prefabPools)
            {
                if (prefabPool.PrefabName == prefabName)
                {
                    return prefabPool;
                }
            }
            return null;
        }
    }
}
