/*
 * Groups the user manual file entries that share one target and module type.
 */
using System;
using System.Collections.Generic;

namespace SELDALOR.MSP.PackageToolBase
{
    public class PackageUserManualFileInfoCollection
    {
        #region Public Properties
        public string Target { get; set; }
        public ModuleType ModuleType { get; set; }
        public List<PackageUserManualFileInfo> UserManualInfoList { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public PackageUserManualFileInfoCollection()
        {
            UserManualInfoList = new List<PackageUserManualFileInfo>();
            Target = String.Empty;
            // Invalid stays the value until the parser assigns the parsed ModuleType.
            ModuleType = ModuleType.Invalid;
        }

        #endregion
    }
}
