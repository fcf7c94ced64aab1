using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// This class is used to manage a cache of re-usable objects, to reduce the need for frequent re-allocations.
    /// </summary>
    public class ObjectCache<T> where T : class, new()
    {
        /// <summary>
        /// The pool holds its entries weakly, so a returned object may be collected before it is
        /// handed out again; nothing is ever kept alive by the cache alone.
        /// </summary>
        WeakHashSet<T> m_availableBuffers = new WeakHashSet<T>(RefEqualityComparer<T>.Instance);

        /// <summary>
        /// Retrieves an object from the cache, or creates a new empty one if the cache is empty.
        /// </summary>
        public T GetObject()
        {
            lock (this)
            {
                // Any element will do; the set is unordered, so which pooled object comes back is
                // not defined.
                T buf = m_availableBuffers.FirstOrDefault();
                if (buf != null)
                {
                    m_availableBuffers.Remove(buf);
                }
                else
                {
                    // No cached buffer available, create a new one
                    return new T();
                }

                return buf;
            }
        }

        /// <summary>
        /// Returns an object to the cache so it can be re-used.
        /// </summary>
        public void ReturnObject(T obj)
        {
            // Null is ignored so callers can return an object unconditionally; the same instance
            // returned twice is stored once, since the set compares by reference.
            if (obj.IsNull())
            {
                return;
            }

            lock (this)
            {
                m_availableBuffers.Add(obj);
            }
        }
    }
}
