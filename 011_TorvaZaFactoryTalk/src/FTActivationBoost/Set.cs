using System;
using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// <summary>
    /// A set of unique items. Adding null throws; removing or looking up null gives false. Add and
    /// Remove also take a whole sequence.
    /// </summary>
    public class Set<T> : HashSet<T>
    {
        public Set()
        {
        }

        public Set(IEnumerable<T> items)
            : base(items)
        {
        }

        public new void Add(T item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }
            base.Add(item);
        }

        public void Add(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        public void Remove(IEnumerable<T> items)
        {
            foreach (T item in items)
            {
                base.Remove(item);
            }
        }
    }
}
