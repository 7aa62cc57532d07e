using System;
using System.Collections.Generic;
using UnityEngine;

namespace Co
{
    /// <summary>
    /// Prefab pool: Spawn reuses a recycled copy of the prefab (or makes a new one), Recycle
    /// parks a spawned copy inactive under the pool. The prefabs a scene pools are listed in
    /// startupPools, which the screens index by number.
    /// </summary>
    public class ObjectPool : MonoBehaviour
    {
        [Serializable]
        public class StartupPool
        {
            public GameObject prefab;
        }

        private static ObjectPool _instance;

        public StartupPool[] startupPools = new StartupPool[0];

        private readonly Dictionary<GameObject, List<GameObject>> pooledObjects = new Dictionary<GameObject, List<GameObject>>();
        private readonly Dictionary<GameObject, GameObject> spawnedObjects = new Dictionary<GameObject, GameObject>();

        /// <summary>
        /// The scene's pool; one is created when the scene has none.
        /// </summary>
        public static ObjectPool instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GameObject("ObjectPool").AddComponent<ObjectPool>();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// The copy is put under parent at the local position and rotation given, and activated.
        /// </summary>
        public static GameObject Spawn(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
        {
            ObjectPool pool = instance;
            List<GameObject> list;
            if (!pool.pooledObjects.TryGetValue(prefab, out list))
            {
                list = new List<GameObject>();
                pool.pooledObjects[prefab] = list;
            }
            GameObject obj = null;
            while (list.Count > 0 && obj == null)
            {
                obj = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
            if (obj == null)
            {
                obj = Instantiate(prefab);
            }
            obj.transform.SetParent(parent, false);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
            obj.SetActive(true);
            pool.spawnedObjects[obj] = prefab;
            return obj;
        }

        /// <summary>
        /// An object that was not spawned by the pool is destroyed instead.
        /// </summary>
        public static void Recycle(GameObject obj)
        {
            if (obj == null)
                return;
            ObjectPool pool = instance;
            GameObject prefab;
            if (pool.spawnedObjects.TryGetValue(obj, out prefab))
            {
                pool.spawnedObjects.Remove(obj);
                pool.pooledObjects[prefab].Add(obj);
                obj.SetActive(false);
                obj.transform.SetParent(pool.transform, false);
            }
            else
            {
                Destroy(obj);
            }
        }

        /// <summary>
        /// Recycles every live copy of the prefab.
        /// </summary>
        public static void RecycleAll(GameObject prefab)
        {
            ObjectPool pool = instance;
            List<GameObject> copies = new List<GameObject>();
            foreach (KeyValuePair<GameObject, GameObject> item in pool.spawnedObjects)
            {
                if (item.Value == prefab)
                    copies.Add(item.Key);
            }
            foreach (GameObject obj in copies)
            {
                Recycle(obj);
            }
        }
    }
}
