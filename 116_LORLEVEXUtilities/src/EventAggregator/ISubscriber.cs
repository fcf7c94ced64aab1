namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// To be referred to as the 'ISubscriber&lt;TEvent&gt;' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ISubscriber&lt;TEvent&gt;'.
    /// </summary>
    /// <typeparam name="TEvent">Data type of the parameter 'TEvent'.</typeparam>
    public interface ISubscriber<TEvent>
    {
        /// <summary>
        /// Event is raised when the application needs have any 'ISubscriber' members be notified that the 'TEvent' has occured.
        /// </summary>
        /// <param name="e">Event that occurred</param>
        void OnEvent(TEvent e);
    }
}
