namespace LORLEVEX.Utilities.EventAggregator
{
    using System;

    /// <summary>
    /// To be referred to as the 'IEventScope' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IEventScope'.
    /// </summary>
    public interface IEventScope
    {
        /// <summary>
        /// Identifies which scope a subscriber or event belongs to.
        /// </summary>
        Guid ScopeIdentifier { get; }
    }
}
