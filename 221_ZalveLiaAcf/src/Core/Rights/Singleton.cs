namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A generic implementation of the singleton pattern.
    /// </summary>
    /// <typeparam name="T">Any type that has a publicly available parameterless
    /// constructor</typeparam>
    public sealed class Singleton<T> where T : new()
    {
        // Nested class so that the instance is created lazily.
        class Nested
        {
            // Tell the compiler that the instance must not be
            // created before the containing type is created.
            static Nested()
            { }

            /// <summary>
            /// A value type already has a usable default and is not constructed; a reference type
            /// gets one new T.
            /// </summary>
            internal static readonly T instance = (default(T) != null)
                                                      ? default(T)
                                                      : new T();
        }

        /// <summary>Prevents a default instance of the Singleton class
        /// from being created.</summary>
        private Singleton()
        { }

        /// <summary>Gets the singleton instance.</summary>
        public static T Instance
        {
            get
            {
                // The first read of Nested.instance triggers its one-time initialisation, which
                // the runtime performs once even under concurrent access.
                return Nested.instance;
            }
        }        
    }
}
