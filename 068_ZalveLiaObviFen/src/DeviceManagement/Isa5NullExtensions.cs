namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Null tests written as calls on the reference itself (the online session manager uses them
    /// on its OPC sessions, subscriptions, items and synchronization context).
    /// </summary>
    internal static class Isa5NullExtensions
    {
        public static bool IsNull<T>(this T obj) where T : class
        {
            return obj == null;
        }

        public static bool IsNotNull<T>(this T obj) where T : class
        {
            return obj != null;
        }

        public static bool SafeIsNull<T>(this T obj) where T : class
        {
            return obj == null;
        }
    }
}
