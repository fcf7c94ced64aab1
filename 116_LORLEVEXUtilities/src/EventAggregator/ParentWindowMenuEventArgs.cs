using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    ///     Enable or disable Parent Window close button. Also allow to disable all context menus as well
    /// </summary>
    public class ParentWindowMenuEventArgs : ScopedEventArgsBase
    {
        /// <summary>
        ///     To indicate if the close button of the device definition should be disabled or not
        /// </summary>
        public bool DisableCloseButton { get; set; }

		/// <summary>
		/// DisableCloseButton defaults to false, so the close button stays enabled unless a sender
		/// sets it.
		/// </summary>
		public ParentWindowMenuEventArgs(Guid scopeIdentifier): base(scopeIdentifier){}
    }
}
