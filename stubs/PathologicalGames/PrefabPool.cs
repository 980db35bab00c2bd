// Stands in for PathologicalGames PrefabPool: the pool of one prefab's instances inside a SpawnPool,
// with the options the game's pool managers set.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public class PrefabPool
    {
        public Transform prefab;
        /// <summary>Instances made (and kept despawned) when the pool is created.</summary>
        public int preloadAmount = 1;
        /// <summary>With limitInstances, at most limitAmount instances are out at once.</summary>
        public bool limitInstances = false;
        public int limitAmount = 100;
        /// <summary>At the limit, true reuses the oldest spawned instance; false makes Spawn return null.</summary>
        public bool limitFIFO = false;
        // Culling options: kept as set; the stand-in never culls despawned instances.
        public bool cullDespawned = false;
        public int cullAbove = 50;
        public int cullDelay = 60;
        public int cullMaxPerPass = 5;

        internal SpawnPool spawnPool;
        private readonly List<Transform> spawned = new List<Transform>();
        private readonly List<Transform> despawned = new List<Transform>();

        public PrefabPool(Transform prefab)
        {
            this.prefab = prefab;
        }

        internal string PrefabName
        {
            get { return prefab.name; }
        }

        internal void Preload()
        {
            for (int i = 0; i < preloadAmount; i++)
            {
                Transform instance = NewInstance();
                instance.gameObject.SetActive(false);
                despawned.Add(instance);
            }
        }

        internal Transform Spawn()
        {
            // Instances that a script moved under a scene object die with that scene.
            spawned.RemoveAll(t => t == null);
            despawned.RemoveAll(t => t == null);
            if (despawned.Count == 0 && limitInstances && spawned.Count >= limitAmount)
            {
                if (!limitFIFO)
                {
                    return null;
                }
                Despawn(spawned[0]);
            }
            Transform instance;
            if (despawned.Count > 0)
            {
                instance = despawned[0];
                despawned.RemoveAt(0);
                instance.position = prefab.position;
            }
            else
            {
                instance = NewInstance();
            }
            spawned.Add(instance);
            instance.gameObject.SetActive(true);
            return instance;
        }

        internal bool Despawn(Transform instance)
        {
            if (!spawned.Remove(instance))
            {
                return false;
            }
            instance.gameObject.SetActive(false);
            instance.SetParent(spawnPool.transform);
            despawned.Add(instance);
            return true;
        }

        private Transform NewInstance()
        {
            GameObject instance = Object.Instantiate(prefab.gameObject);
            instance.transform.SetParent(spawnPool.transform);
            return instance.transform;
        }
    }
}
