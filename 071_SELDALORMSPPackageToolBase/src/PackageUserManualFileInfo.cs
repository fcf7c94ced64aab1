/*
 * Holds the culture name, file name and title read from one user manual file element.
 */
using System;

namespace SELDALOR.MSP.PackageToolBase
{
    public class PackageUserManualFileInfo
    {
        #region Private Filed

        private string cultureName;

        #endregion

        #region Public Properties
        public string CultureName
        {
            get
            {
                return cultureName;
            }

            set
            {
                // A null assignment is ignored and the previous value is kept, so after
                // construction CultureName is never null.
                if (value != null)
                {
                    cultureName = value;
                }
            }
        }
        public string FileName { get; set; }
        public string FileTitle { get; set; }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The default constructor.
        /// </summary>
        public PackageUserManualFileInfo()
        {
            // Starting with an empty string gives the null guard a non-null value to keep.
            CultureName = string.Empty; 
            FileName = String.Empty;
            FileTitle = String.Empty;
        }

        #endregion
    }
}
