using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Base class for Embedded or Expansion I/O modules.
    /// </summary>
    public interface IExpansionIOModule
    {
        /// <summary>
        /// Defines whether the I/O module is optional.
        /// </summary>
        bool IsOptionalModule
        {
            // Every implementation reports this as a fixed trait of the module type, so callers
            // cannot change it through this contract.
            get;
        }

        /// <summary>
        /// Gets the Vendor ID of this module type.
        /// </summary>
        int VendorID
        {
            // This ID, ProductType, ProductCode and ModuleRev together identify a module type, so
            // all four have to be compared when deciding whether two modules match.
            get;
        }
        
        /// <summary>
        /// Gets the ProductType of the module
        /// </summary>
        int ProductType
        {
            get;
        }
        
        /// <summary>
        /// Gets the product code.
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
        /// Gets the FW/OS revision
        /// </summary>
        MajorMinorRevision FWOSRevision
        {
            // The firmware revision is held as a major/minor pair and is kept apart from the
            // hardware revision in ModuleRev.
            get;
        }

        /// <summary>
        /// Gets the number of input channels.
        /// </summary>
        int NumInputChan
        {
            get;
        }

        /// <summary>
        /// Gets the number of output channels.
        /// </summary>
        int NumOutputChan
        {
            get;
        }

        /// <summary>
        /// Gets the number of configuration words.
        /// </summary>
        int NumOfConfigWord
        {
            // The count is in configuration words, while ConfData is a byte array, so the two
            // counts are in different units.
            get;
        }

        /// <summary>
        /// Gets the module type (Analog or Digital)
        /// </summary>
        eExpansionIOAnalogDigital Type
        {
            // This enum sets analog to 0 and digital to 1, so a value converted from a stored
            // integer maps directly onto these members.
            get;
        }

        /// <summary>
        /// Gets the Configuration byte array.
        /// </summary>
        byte[] ConfData
        {
            // Callers get the byte array itself, so the contract alone does not say whether
            // writing into it changes the module.
            get;
        }
    }

    /// <summary>
    /// Module Type (Analog or Digital)
    /// </summary>
    public enum eExpansionIOAnalogDigital
    {
        /// <summary>
        /// Analog module
        /// </summary>
        Analog = 0,

        /// <summary>
        /// Digital module
        /// </summary>
        Digital = 1
    }
}
