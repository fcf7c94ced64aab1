using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Universal Plug Module, UPModule base interface
    /// </summary>
    public interface IUPModule
    {
        /// <summary>
        /// The name of the module.
        /// </summary>
        string Name
        {
            // This is the display name of the module.
            get;
        }

        /// <summary>
        /// Gets the Vendor ID of this module.
        /// </summary>
        int VendorID
        {
            // VendorID, ProductType, ProductCode and ModuleRev together are the identity compared
            // by SupportUPM and IsValidForCurrentController.
            get;
        }

        /// <summary>
        /// Gets Product Type of this module.
        /// </summary>
        int ProductType
        {
            get;
        }

        /// <summary>
        /// Gets the product code of this module.
        /// </summary>
        int ProductCode
        {
            get;
        }

        /// <summary>
        /// Gets the module revision.
        /// </summary>
        int ModuleRev
        {
            get;
        }

        /// <summary>
        /// Gets the slot this module was originall positioned in.
        /// </summary>
        int PhysicalID
        {
            // This is the slot the module was originally placed in, which may differ from where it
            // sits now.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether the module is optional.
        /// </summary>
        bool IsOptionalModule
        {
            get;
        }

        /// <summary>
        /// Gets the FW/OS Major and Minor Revision
        /// </summary>
        MajorMinorRevision FWOSRevision
        {
            get;
        }

        /// <summary>
        /// Describes characteristics of the module as written in the UPC module file.
        /// </summary>
        string Description
        {
            // The text comes from the UPC module file and is shown as is.
            get;
        }
    }
}
