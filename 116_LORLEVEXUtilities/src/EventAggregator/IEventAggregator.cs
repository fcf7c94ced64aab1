namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    /// To be referred to as the 'IEventAggregator' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IEventAggregator'.
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Registers an object to receive published events.
        /// </summary>
        void Subscribe(object subscriber);
        void Publish<TEvent>(TEvent eventToPublish);
        /// <summary>
        /// Separate from Publish, which may deliver later.
        /// </summary>
        void SynchronousPublish<TEvent>(TEvent eventToPublish);
    }
}
