namespace ZalveLia.Acf.Aam.Util
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Searches of the element tree.
    /// </summary>
    public static class Selectors
    {
        /// <summary>
        /// The element itself or its nearest ancestor that is a T; null when there is none.
        /// </summary>
        public static T GetFirstObjectSearchingUpHierarchy<T>(this IAcfElement element) where T : class
        {
            for (IAcfElement current = element; current != null; current = current.Parent)
            {
                T found = current as T;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The items of type T in the element's collections and, recursively, in theirs; each item
        /// once, the element itself not included.
        /// </summary>
        public static IEnumerable<T> GetDistinctDescendentCollectionsItems<T>(this IAcfElement element) where T : IAcfElement
        {
            var seen = new HashSet<IAcfElement>();
            var pending = new Stack<IAcfElement>();
            pending.Push(element);
            while (pending.Count > 0)
            {
                foreach (IAcfElement item in pending.Pop().GetCollectionsItems<IAcfElement>())
                {
                    if (item == null || !seen.Add(item)) continue;
                    pending.Push(item);
                    if (item is T) yield return (T)item;
                }
            }
        }
    }
}
