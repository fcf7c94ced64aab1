using System;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Detail values for a help file entry. All fields start empty instead of null, so callers can
    /// compare them without null checks.
    /// </summary>
    public class MSHAHelpFileDetailInfo
    {
        #region Public Properties

        public string Vendor { get; set; } // Vendor of package
        public string Locale { get; set; } // Locales list of package (en-US,de-DE,it-IT,es-ES or zh-CN),
        public string Product { get; set; } // Product name (V4.0 SP1, etc),
        public string Name { get; set; } // Language package name

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     The default constructor.
        /// </summary>
        public MSHAHelpFileDetailInfo()
        {
            // Defaults to empty strings so a partly filled instance never holds nulls.
            Vendor = String.Empty;
            Locale = String.Empty;
            Product = String.Empty;
            Name = String.Empty;
        }

        #endregion
    }
}
