using System;

namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// Plain holder for the package's Identifier values. Every property starts as an empty string,
    /// so a missing element in the file reads as empty rather than null.
    /// </summary>
    public class PackageIdentifyInfo
    {
        #region Public Properties

        public string Vendor { get; set; } // Vendor of package
        public string PackageVersion { get; set; } // Version of package (1.0, 10.5, 1.1.2.1, etc),
        public string PackageName { get; set; } // Package type (Language package, Help package)
        public string ModuleProfile { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     The default constructor.
        /// </summary>
        public PackageIdentifyInfo()
        {
            // The parser overwrites these with child element text, which is empty when an element
            // is absent.
            Vendor = String.Empty;
            PackageVersion = String.Empty;
            PackageName = String.Empty;
            ModuleProfile = String.Empty;
        }

        #endregion
    }
}
