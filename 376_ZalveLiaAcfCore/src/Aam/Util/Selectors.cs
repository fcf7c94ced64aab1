namespace ZalveLia.Acf.Aam.Util
{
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
    }
}
