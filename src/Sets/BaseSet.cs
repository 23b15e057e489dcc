/*
 * Asset holding a serialized list of Unity objects. Add ignores duplicates and recreates the list
 * when it is null, and Contains returns false for a null list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Scripts.Sets
{
    public abstract class BaseSet<T> : ScriptableObject where T : Object
    {
        public List<T> Items => items;

        [SerializeField] protected List<T> items = new List<T>();

        public virtual void Add(T item)
        {
            if (items == null)
                items = new List<T>();

            if (!items.Contains(item))
                items.Add(item);
        }

        public virtual void Remove(T item)
        {
            if (items.Contains(item))
                items.Remove(item);
        }

        public virtual void Clear() => items.Clear();

        public virtual bool Contains(T item) => items != null && items.Contains(item);

        private string ListName => $"{typeof(T).Name}s";
    }
}
