namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    ///     Create a singleton containing a single instance of the event aggregator.
    /// </summary>
    public sealed class EventAggregatorSingleton
    {
        /// <summary>
        /// The static initializer creates this once per AppDomain, so every caller gets the same
        /// instance.
        /// </summary>
        private static readonly EventAggregatorSingleton s_Instance = new EventAggregatorSingleton();

        public static EventAggregatorSingleton Instance
        {
            get { return s_Instance; }
        }

        /// <summary>
        /// Static, so every access to Instance shares this one aggregator.
        /// </summary>
        private static readonly EventAggregator s_EventAggregator = new EventAggregator();

        public EventAggregator EventAggregator
        {
            get { return s_EventAggregator; }
        }
    }
}
