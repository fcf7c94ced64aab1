namespace LORLEVEX.Utilities.EventAggregator
{
    using System;

    /// <summary>
    /// To be referred to as the 'IPropertyDirtyComponentView' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'IPropertyDirtyComponentView'.
    /// </summary>
    public interface IPropertyDirtyComponentView
    {
        /// <summary>
        /// Gives access to the shared scope identifiers used when reporting a change.
        /// </summary>
        IEventScopes EventScopes { get; }
        Guid FrameworkModalEventScope { get; }

        /// <summary>
        /// Called when a property of the view becomes dirty.
        /// </summary>
        void PropertyDirty();
    }
}
