namespace ZalveLia.ObviFen
{
    /// <summary>
    /// Lets the row wrappers, which implement <see cref="IIsa5DatabaseWrapper"/> explicitly, be
    /// asked for their project structure as x.GetDatabase().
    /// </summary>
    internal static class Isa5DatabaseWrapperExtensions
    {
        public static ProjectStructure GetDatabase(this IIsa5DatabaseWrapper wrapper)
        {
            return wrapper.GetDatabase();
        }
    }
}
