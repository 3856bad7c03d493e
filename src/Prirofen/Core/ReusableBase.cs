using UnityEngine;
using System.Collections.Generic;

namespace Prirofen.Core
{
    /// <summary>
    /// An effect that can be pooled when it is finished.
    /// 
    /// Call <code>Init(transform, pool)</code> to initialize an object pool
    /// type object.
    /// </summary>
    public class ReusableBase : MonoBase
    {
        /// <summary>
        /// The node is made once in Init and re-added on each Recycle, so no new node is allocated
        /// per reuse.
        /// </summary>
        public LinkedListNode<ReusableBase> Node;
        public float StartTime { get; private set; }

        /// <summary>
        /// Seconds since the last Place, on scaled game time.
        /// </summary>
        public float Age { get { return Time.time - StartTime; } }

        public Transform PoolTransform { get; private set; }

        public LinkedList<ReusableBase> Pool { get; private set; }

        /// <summary>
        /// Initialize a poolable object.
        /// </summary>
        /// <param name="poolTransform">transform for pooled instances</param>
        /// <param name="pool">pool to add to</param>
        public virtual void Init(Transform poolTransform, LinkedList<ReusableBase> pool)
        {
            Node = new LinkedListNode<ReusableBase>(this);
            this.PoolTransform = poolTransform;
            this.Pool = pool;
        }
        
        /// <summary>
        /// Record the start time and set the effect active
        /// </summary>
        public virtual void Place()
        {
            StartTime = Time.time;
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Recycle the effect into the pool.
        /// </summary>
        public virtual void Recycle()
        {
            // An object made outside the pool has no node and is left as it is.
            if (this.Node == null)
            {
                // not initialized through a pool
                return;
            }
            transform.SetParent(PoolTransform);
            gameObject.SetActive(false);
            this.Pool.AddLast(this.Node);
        }
    }
}
