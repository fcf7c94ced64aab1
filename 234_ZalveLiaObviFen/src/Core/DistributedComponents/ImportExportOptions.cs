using System;
using System.Linq;


namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// A class containing properties needed while importing or exporting elements from an ObviFen workspace
    /// </summary>
    public sealed class ImportExportOptions
    {
        #region Attributes


        /// <summary>
        /// Boolean indicating if we want to display a progress bar while
        /// importing or exporting
        /// </summary>
        public bool Silent;

        /// <summary>
        /// Boolean indicating if we want to delete the ZIP file after
        /// successful import
        /// </summary>
        public bool DeleteImportedFileOnSuccess;


        /// <summary>
        /// Indicates if we want to take into account the option we have to laucnh the upload
        /// </summary>
        public bool OverwriteDuplicatesConfigurationOrResource;


        /// <summary>
        /// Contains the duplicate option we want for POUs...
        /// </summary>
        public DuplicatePouAction DuplicatePouOption;

       /// <summary>
       /// Contains content to be imported or exported
       /// </summary>
       public ImportExportContent Content;

        #endregion
    }
}
