using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IIOModule interface
    /// </summary>
    public interface IIOModule : IModuleCatalogInfo, IComparable<IIOModule>
    {
        /// <summary>
        /// Profile version
        /// </summary>
        Version ModuleProfileVersion { get; }

        /// <summary>
        /// CCW Min version
        /// </summary>
        Version MinCCWVersion { get; }

        /// <summary>
        /// FW OS Min version
        /// </summary>
        Version MinFWOSVersion { get; }

        /// <summary>
        /// Module type (emb, exp or UPM)
        /// </summary>
        ushort ModuleType { get; }

        /// <summary>
        /// The UPModuleID.
        /// </summary>
        ushort? UpModuleID { get; }

        /// <summary>
        /// Vendor ID
        /// </summary>
        ushort VendorID { get; }

        /// <summary>
        /// Whether the module is optional.
        /// </summary>
        bool IsOptionalModule { get; }

        /// <summary>
        /// Product type
        /// </summary>
        ushort ProductType { get; }

        /// <summary>
        /// Product code
        /// </summary>
        ushort ProductCode { get; }

        /// <summary>
        /// Gets or sets the module ID.
        /// </summary>
        byte ModuleID { get; set; }

        /// <summary>
        /// Gets the module revision.
        /// </summary>
        ushort ModuleRevision { get; }

        /// <summary>
        /// Major revision
        /// </summary>
        ushort MajorRev { get; }

        /// <summary>
        /// Minor revision
        /// </summary>
        ushort MinorRev { get; }

        /// <summary>
        /// Catalog series number example A, B, C or D
        /// </summary>
        string Series { get; }

        /// <summary>
        /// catalog name
        /// </summary>
        string DeviceKey { get; }

        /// <summary>
        /// Whether the module is a default revision
        /// </summary>
        bool IsDefaultRevision { get; }

        /// <summary>
        /// Input data count
        /// </summary>
        byte InputDataCount { get; }

        /// <summary>
        /// Input Count
        /// </summary>
        byte NumOfInputs { get; }

        /// <summary>
        /// Input offset
        /// </summary>
        byte InputsOffset { get; }

        /// <summary>
        /// Input Config Grp count number
        /// </summary>
        byte NumOfInputConfigGrps { get; }

        /// <summary>
        /// Output data Count
        /// </summary>
        byte OutputDataCount { get; }

        /// <summary>
        /// Output count
        /// </summary>
        byte NumOfOutputs { get; }

        /// <summary>
        /// Output offset
        /// </summary>
        byte OutputsOffset { get; }

        /// <summary>
        /// Output config grp number
        /// </summary>
        byte NumOfOutputConfigGrps { get; }

        /// <summary>
        /// Status data number
        /// </summary>
        byte NumOfStatus { get; }

        /// <summary>
        /// The offset of member of status
        /// </summary>
        byte StatusOffset { get; }

        /// <summary>
        /// Number of controls
        /// </summary>
        byte NumOfControls { get; }

        /// <summary>
        /// The offset of member of controls
        /// </summary>
        byte ControlOffset { get; }

        /// <summary>
        /// Configuration data bytes number
        /// </summary>
        byte NumOfConfigData { get; }

        /// <summary>
        /// Unused input number
        /// </summary>
        byte NumOfUnusedInputs { get; }

        /// <summary>
        /// Unused output number
        /// </summary>
        byte NumOfUnusedOutputs { get; }

        /// <summary>
        /// Module data accessor
        /// </summary>
        IConfigDataAccessor DataAccessor { get; }

        /// <summary>
        /// Module UI support level
        /// </summary>
        int UISupport { get; }

        /// <summary>
        /// Module image
        /// </summary>
        Image ModuleImage { get; }
        /// <summary>
        /// Target Families.
        /// </summary>
        List<string> TargetFamilies { get; }

        /// <summary>
        /// Target Exceptions.
        /// </summary>
        List<string> TargetExceptions { get; }

        /// <summary>
        /// UDFB library
        /// </summary>
        string UDFBLibrary { get; }

        /// <summary>
        /// Help file
        /// </summary>
        string HelpFile { get; }

        /// <summary>
        /// Supported slots
        /// </summary>
        ushort SupportedSlots { get; }

        /// <summary>
        /// CIP class
        /// </summary>
        List<ushort> CipClass { get; }

        /// <summary>
        /// Module Catalog Image Name
        /// English picture name
        /// </summary>
        string ModuleImageName { get; }

        /// <summary>
        /// Module Catalog Icon Name. English icon name
        /// </summary>
        string ModuleIconName { get; }

        /// <summary>
        /// Module Profile Company Info.
        /// </summary>
        ICompanyInfo CompanyInfo { get; }

        /// <summary>
        /// Module Profile Vendor Name.
        /// </summary>
        string VendorName { get; }

        /// <summary>
        /// Module Profile max number per conroller.
        /// </summary>
        ushort MaxNumInSlots { get; }

        /// <summary>
        /// Clone the module.
        /// </summary>
        /// <returns>Cloned object</returns>
        IIOModule Clone();
    }
}
