/*
 * Hands out reusable instances of prefabs loaded from Resources and keeps one free list for each
 * resource path. Create takes the first free instance for a path or instantiates a new one, then
 * gives it this pool's transform and that path's list. It then reparents and positions the
 * instance and calls Place to make it active. An instance goes back on its list only through
 * ReusableBase.Recycle.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Prirofen.Core
{
    public class ObjectPool : MonoBase
    {
        Dictionary<string, LinkedList<ReusableBase>> pools = new Dictionary<string, LinkedList<ReusableBase>>();

        /// <summary>
        /// GetComponent&lt;T&gt; returns null when the instance has no T, and the instance is still
        /// taken out of the pool.
        /// </summary>
        public T Create<T>(string path, Transform parent, Vector3 localPosition)
        {
            GameObject go = Create(path, parent, localPosition);
            return go.GetComponent<T>();
        }

        public GameObject Create(string path, Transform parent, Vector3 localPosition)
        {
            ReusableBase go = null;
            LinkedList<ReusableBase> pool = null;
            if(pools.TryGetValue(path, out pool))
            {
                if(pool.Count > 0)
                {
                    go = pool.First.Value;
                    pool.RemoveFirst();
                }
            }
            else
            {
                pool = new LinkedList<ReusableBase>();
                pools.Add(path, pool);
            }

            if (go == null)
            {
                GameObject prefab = Resources.Load<GameObject>(path);
                GameObject g = Instantiate<GameObject>(prefab);
                go = g.GetComponent<ReusableBase>();
                go.Init(transform, pool);
            }

            // A null parent places the instance under the pool object itself.
            if (parent == null)
            {
                go.transform.parent = transform;
            }
            else
            {
                go.transform.SetParent(parent);
            }
            go.transform.localPosition = localPosition;

            go.Place();

            return go.gameObject;
        }
    }
}
