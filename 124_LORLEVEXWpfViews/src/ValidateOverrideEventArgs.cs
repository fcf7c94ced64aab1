using System;

namespace LORLEVEX.WpfViews
{
    /// <summary>
    /// Stores whether validation should be overridden
    /// </summary>
    public class ValidateOverrideEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets a value indicating whether validation is overridden.
        /// </summary>
        /// <value>
        /// True if validation is overridden.
        /// </value>
        public bool OverrideValidation { get; set; } 
    }
}
