/*
 * Serializable list of Unity objects held inside another object rather than as an asset. Add skips
 * duplicates and recreates the list if it is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Scripts.Sets
{
    [System.Serializable]
    public abstract class BaseList<T> where T : Object
    {
        public virtual List<T> Items => items;

        [SerializeField] protected List<T> items = new List<T>();

        /// <summary>
        /// A null list counts as empty.
        /// </summary>
        public virtual bool IsEmpty => items == null || items.Count == 0;

        public virtual void Add(T item)
        {
            if (items == null)
                items = new List<T>();

            if (!items.Contains(item))
                items.Add(item);
        }

        public virtual void Remove(T item)
        {
            if(items.Contains(item))
                items.Remove(item);
        }
        
        public virtual void Clear() => items.Clear();

        /// <summary>
        /// Returns false rather than throwing when the list is null.
        /// </summary>
        public virtual bool Contains(T item) => items != null && items.Contains(item);

        private string ListName => $"{typeof(T).Name}s";
    }
}
