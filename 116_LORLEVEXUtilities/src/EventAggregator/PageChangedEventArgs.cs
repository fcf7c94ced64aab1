using System;

namespace LORLEVEX.Utilities.EventAggregator
{
    /// <summary>
    ///     Page information about the new page for navigation.
    /// </summary>
    public class PageChangedEventArgs : ScopedEventArgsBase
    {
        /// <summary>
        /// PageName may be null when the target page is not known.
        /// </summary>
        public PageChangedEventArgs(Guid scopeIdentifier) : base(scopeIdentifier) { }
        /// <summary>
        ///     The name of the target page to navigate to (if known)
        /// </summary>
        public string PageName { get; set; }
    }
}
