/*
 * Adapts an equality delegate and a hash delegate to IEqualityComparer<T> so LINQ and collection
 * methods can compare items by custom rules.
 */
using System;
using System.Collections.Generic;

namespace NORSAREX.Base
{
    public class FuncEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> comparer_;
        private readonly Func<T, int> hash_;

        /// <summary>
        /// The default hash is the item's own GetHashCode; for hashed use, items the comparer calls
        /// equal must give equal hashes, and a null item throws NullReferenceException.
        /// </summary>
        public FuncEqualityComparer(Func<T, T, bool> comparer) : this(comparer, t => t.GetHashCode())
        {
        }

        public FuncEqualityComparer(Func<T, T, bool> comparer, Func<T, int> hash)
        {
            if (comparer == null)
            {
                throw new ArgumentNullException("comparer"); 
            }

            if (hash == null)
            {
                throw new ArgumentNullException("hash");
            }
            
            comparer_ = comparer;
            hash_ = hash;
        }

        public bool Equals(T x, T y)
        {
            return comparer_(x, y);
        }

        public int GetHashCode(T obj)
        {
            return hash_(obj);
        }
    }
}
