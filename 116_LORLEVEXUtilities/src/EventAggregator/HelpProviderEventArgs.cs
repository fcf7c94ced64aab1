namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// Not scoped, so every ISubscriber of this type receives it.
    /// </summary>
    public class HelpProviderEventArgs
    { 
        /// <summary>
        /// Topic Id to be used for context sensitive Help
        /// </summary>
        public string HelpTopic { get; set; }
    }
}
