using System.Collections.Generic;

namespace Reactions.Performance
{
    /// <summary>
    /// A pool of items made up front, handed out and taken back by their Used mark.
    /// </summary>
    public class PoolList<T> where T : IPoolable
    {
        List<T> mPool = new List<T>();

        public void AddToPool(T item)
        {
            item.Index = mPool.Count;
            item.Used = false;
            mPool.Add(item);
        }

        /// <summary>
        /// The first free item, now marked used; the default value when every item is in use.
        /// </summary>
        public T GetNextAvailable()
        {
            foreach (T item in mPool)
            {
                if (!item.Used)
                {
                    item.Used = true;
                    return item;
                }
            }
            return default(T);
        }

        public void MakeUnused(T item)
        {
            item.Used = false;
        }
    }
}
