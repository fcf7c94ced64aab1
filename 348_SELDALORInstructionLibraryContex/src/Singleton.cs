namespace SELDALOR.InstructionLibrary.Context
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Singleton class
    /// </summary>
    /// <typeparam name="T">Type of the object</typeparam>
    public static class Singleton<T>
        where T : new()
    {
        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        [SuppressMessage("Microsoft.Design", "CA1000: Do not declare static members on generic types")]
        public static T Instance
        {
            get
            {
                return Nested.NestedInstance;
            }
        }

        /// <summary>
        /// Nested instance
        /// </summary>
        internal static class Nested
        {
            /// <summary>
            /// Created when Nested is first touched, so the instance exists only after Instance is
            /// first read.
            /// </summary>
            internal static readonly T NestedInstance;

            /// <summary>
            /// Initializes static members of the <see cref="Nested"/> class.
            /// </summary>
            static Nested()
            {
                // The runtime runs a static constructor once per closed type under its own lock,
                // giving one thread-safe lazy instance per T.
                NestedInstance = new T();
            }
        }
    }
}
