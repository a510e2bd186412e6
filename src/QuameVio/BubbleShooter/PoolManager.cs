/*
 * Recycles instances of prefabs that carry an IPoolable component, keyed by their source prefab.
 * GetInstance takes the earliest pooled instance or instantiates a new one, activates it, calls
 * OnSpawn and detaches it from its parent. PoolObject appends the instance to its prefab's list,
 * deactivates it, calls OnDespawn, parents it under a per-prefab container below a lazily created
 * PoolManager object, and resets its sprite alphas. The static dictionaries are shared by all
 * callers and are dropped by CleanUpPool or when the live manager is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuameVio.BubbleShooter
{
    public class PoolManager : MonoBehaviour
    {
        private static PoolManager s_instance;

        private static Dictionary<GameObject, Transform> s_prefabContainerDictionary;
        private static Dictionary<GameObject, List<IPoolable>> s_prefabPoolDictionary;

        /// <summary>
        /// Adding the component runs Awake, which sets s_instance, so the getter returns the new
        /// manager.
        /// </summary>
        private static PoolManager instance
        {
            get
            {
                if (s_instance == null)
                {
                    CreateInstance();
                }
                return s_instance;
            }
        }

        private static Dictionary<GameObject, Transform> prefabContainerDictionary
        {
            get
            {
                if (s_prefabContainerDictionary == null)
                {
                    s_prefabContainerDictionary = new Dictionary<GameObject, Transform>();
                }
                return s_prefabContainerDictionary;
            }
        }

        private static Dictionary<GameObject, List<IPoolable>> prefabPoolDictionary
        {
            get
            {
                if (s_prefabPoolDictionary == null)
                {
                    s_prefabPoolDictionary = new Dictionary<GameObject, List<IPoolable>> ();
                }
                return s_prefabPoolDictionary;
            }
        }

        void Awake()
        {
            // Destroys only the extra component, not its GameObject.
            if (s_instance != null)
            {
                Destroy(this);
                return;
            }
            s_instance = this;
        }

        void OnDestroy()
        {
            if (s_instance == this)
            {
                s_instance = null;
                s_prefabContainerDictionary = null;
                s_prefabPoolDictionary = null;
            }
        }

        private static void CreateInstance()
        {
            new GameObject("PoolManager").AddComponent<PoolManager>();
        }

        /// <summary>
        /// Only forgets the instance and both dictionaries; it destroys no GameObjects itself.
        /// </summary>
        public static void CleanUpPool()
        {
            s_instance = null;
            s_prefabContainerDictionary = null;
            s_prefabPoolDictionary = null;
        }

        /// <summary>
        /// Instantiates every copy before pooling any, so the pool cannot hand back the same
        /// instance twice. For example, quantity 3 with an empty pool leaves three inactive
        /// instances in the list.
        /// </summary>
        public static void PreloadObjects(GameObject prefab, int quantity)
        {
            var preloadingObjects = new GameObject[quantity];
            for (int i = 0; i < quantity; i++)
            {
                preloadingObjects[i] = GetInstance(prefab);
            }

            for (int i = 0; i < quantity; i++)
            {
                PoolObject(preloadingObjects[i]);
            }
        }

        public static GameObject GetInstance(GameObject prefab)
        {
            if (prefab == null)
            {
                Debug.LogError("The prefab is null. Can't fetch the instance.");
            }

            IPoolable poolable = null;

            if (prefabPoolDictionary.ContainsKey(prefab))
            {
                var poolableList = prefabPoolDictionary[prefab];
                if (poolableList.Count > 0)
                {
                    // Takes from the front while PoolObject appends to the back, so instances are
                    // reused in the order they were pooled.
                    poolable = poolableList[0];
                    poolableList.RemoveAt(0);
                }
            }

            if (poolable == null)
            {
                var newGameObject = Instantiate(prefab);
                poolable = newGameObject.GetComponent<IPoolable>();

                if (poolable == null)
                {
                    Debug.LogError("The gameObject you are trying to instantiate must have an IPoolable component attached to it.");
                    return null;
                }
                // Stamping the prefab lets PoolObject find the right list later; pooled instances
                // already carry it.
                poolable.prefab = prefab;
            }
                
            poolable.gameObject.SetActive(true);
            poolable.OnSpawn();

            // Detaching from the container puts the instance back at the scene root.
            poolable.gameObject.transform.SetParent(null);

            return poolable.gameObject;
        }

        public static void PoolObject(IPoolable poolable)
        {
            if (poolable.prefab == null)
            {
                Debug.LogWarning("gameObject.name - Prefab is null.");
                return;
            }

            var prefab = poolable.prefab;

            if (!prefabPoolDictionary.ContainsKey(prefab))
            {
                prefabPoolDictionary.Add(prefab, new List<IPoolable>());
            }
            prefabPoolDictionary[prefab].Add(poolable);

            // OnDespawn runs after the object is already inactive.
            poolable.gameObject.SetActive(false);
            poolable.OnDespawn();  

            Transform prefabContainer = null;
                
            if (prefabContainerDictionary.ContainsKey(prefab))
            {
                prefabContainer = prefabContainerDictionary[prefab];
            }
            else
            {
                prefabContainer = new GameObject(prefab.name).transform;
                // Reading instance here creates the manager object on first use, so the containers
                // are children of it.
                prefabContainer.parent = instance.transform;
                prefabContainerDictionary.Add(prefab, prefabContainer);
            }

            poolable.gameObject.transform.SetParent(prefabContainer);

            // The pooled instance comes back fully opaque; it is inactive now, so inactive
            // renderers are included.
            SpriteRenderer[] renderers = poolable.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
            if(renderers.Length > 0)
            {
                for (int i = 0; i < renderers.Length; ++i)
                {
                    Color tempColor = renderers[i].color;
                    tempColor.a = 1f;

                    renderers[i].color = tempColor;
                }
            }
        }

        /// <summary>
        /// Logs an error and returns without pooling when the object has no IPoolable component.
        /// </summary>
        public static void PoolObject(GameObject gameObjectPoolable)
        {
            IPoolable poolable = gameObjectPoolable.GetComponent<IPoolable>();
            if (poolable == null)
            {
                Debug.LogError("The gameObject you are trying to pool must have an IPoolable component attached to it.");
                return;
            }
            PoolObject(poolable);
        }
    }
}
