using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// Module configuration page manager interface.
    /// </summary>
    public interface IModuleConfigPageMgr : IModuleEvent, IDisposable
    {
        /// <summary>
        /// Event to trigger when changes are made to the module configuration data
        /// of the particualr module instance.
        /// </summary>
        event EventHandler IsDirtyChanged;

        /// <summary>
        /// The event is fired to notify after module revision is changed
        /// </summary>
        event EventHandler<ModuleSelectedEventArgs> ModuleRevisionChanged;

        /// <summary>
        /// Resource manager interface to access specific module's resource files.
        /// </summary>
        IModuleResourceMgr ResourceMgr { get; }

        /// <summary>
        /// Module data convertor.
        /// </summary>
        IModuleConfigDataConvertor DataConvertor { get; }

        /// <summary>
        /// The module data accessor. For more details, please refer <seealso cref="IConfigDataAccessor"/>.
        /// </summary>
        IConfigDataAccessor DataAccessor { get; }

        /// <summary>
        /// Gets all IIOModules.
        /// </summary>
        IEnumerable<IIOModule> Modules { get; }

        /// <summary>
        /// Gets current IIOModule.
        /// </summary>
        IIOModule IOModuleObj { get; }

        /// <summary>
        /// Get module profile version.
        /// </summary>
        /// <returns>Profile version.</returns>
        Version GetModuleProfileVersion();

        /// <summary>
        /// Show project identify
        /// </summary>
        ushort? UpModuleID { get; }

        /// <summary>
        /// Module type
        /// </summary>
        ushort ModuleType { get; }

        /// <summary>
        /// Show vendor identify
        /// </summary>
        ushort VendorID { get; }

        /// <summary>
        /// Show product type
        /// </summary>
        ushort ProdType { get; }

        /// <summary>
        /// show product code
        /// </summary>
        ushort ProdCode { get; }

        /// <summary>
        /// Show common Revision
        /// </summary>
        ushort Revision { get; }

        /// <summary>
        /// Show CipClass
        /// </summary>
        List<ushort> CipClass { get; }

        /// <summary>
        /// Catalog name
        /// </summary>
        string CatalogName { get; }

        /// <summary>
        /// The number of input.
        /// </summary>
        ushort NumOfInputs { get; }

        /// <summary>
        /// The number of output
        /// </summary>
        ushort NumOfOutputs { get; }

        /// <summary>
        /// The number of input group configuration.
        /// </summary>
        ushort NumOfInputGrp { get; }

        /// <summary>
        /// The input member object in machine configuration instance.
        /// </summary>
        ushort InputsOffset { get; }

        /// <summary>
        /// The number of output group configuration.
        /// </summary>
        ushort NumOfOutputGrp { get; }

        /// <summary>
        /// The output member object in machine configuration instance.
        /// </summary>
        ushort OutputsOffset { get; }

        /// <summary>
        /// The number of output status.
        /// </summary>
        ushort NumOfStatus { get; }

        /// <summary>
        /// The number of output controls.
        /// </summary>
        ushort NumOfControls { get; }

        /// <summary>
        /// The unused input bytes.
        /// </summary>
        ushort NumOfUnusedInputs { get; }

        /// <summary>
        /// The unused output bytes.
        /// </summary>
        ushort NumOfUnusedOutputs { get; }

        /// <summary>
        /// The number of default configuaration data.
        /// </summary>
        /// <remarks>
        /// The final size of configuration data shoule be numOfInputs + numOfOutputs + numOfStatus + numOfControls + numOfDefConfigData.
        /// </remarks>
        ushort NumOfDefConfigData { get; }

        /// <summary>
        /// The status member object in machine configuration instance.
        /// </summary>
        ushort StatusOffset { get; }

        /// <summary>
        /// The control member object in machine configuration.
        /// </summary>
        ushort ControlOffset { get; }

        /// <summary>
        /// The catalog of module.
        /// </summary>
        /// <remarks>
        /// Please refer to Categories enum type.
        /// </remarks>
        Categories Category { get; }

        /// <summary>
        /// The UI support level.
        /// </summary>
        ushort UISupport { get; }

        /// <summary>
        /// The module description.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the module library.
        /// </summary>
        string UDFBLibrary { get; }

        /// <summary>
        /// The Help file.
        /// </summary>
        string HelpFileName { get; }

        /// <summary>
        /// Gets the target families.
        /// </summary>
        List<string> TargetFamilies { get; }

        /// <summary>
        /// Gets target exceptions.
        /// </summary>
        List<string> TargetExceptions { get; }

        /// <summary>
        /// The default module configuration data.
        /// </summary>
        byte[] DefaultConfigData { get; }

        /// <summary>
        /// The module image in PNG.
        /// </summary>
        Image ModuleImage { get; }

        /// <summary>
        /// The module icon in PNG.
        /// </summary>
        Image ModuleIcon { get; }

        /// <summary>
        /// Supported revisions list except default revision.
        /// </summary>
        List<ushort> SupportedRevisions { get; }

        /// <summary>
        /// Default revision.
        /// </summary>
        ushort DefaultRevision { get; }

        /// <summary>
        /// Revision this page manager is working with, in the same ushort form as DefaultRevision
        /// and the entries of SupportedRevisions; those two are separate because SupportedRevisions
        /// leaves out the default, so a check against the full set must also compare with
        /// DefaultRevision.
        /// </summary>
        ushort CurrentRevision { get; }

        /// <summary>
        /// Indicates whether the module is a Universal Port module.
        /// </summary>
        bool IsUPModule();

        /// <summary>
        /// Indicates whether the module is a Universal IO module.
        /// </summary>
        bool IsUPIOModule();

        /// <summary>
        /// Indicates whether the module is an expansion module.
        /// </summary>
        bool IsExpansionModule();

        /// <summary>
        /// Gets the module image file name.
        /// </summary>
        string ImageFileName { get; }

        /// <summary>
        /// Gets the module icon file name.
        /// </summary>
        string IconFileName { get; }

        /// <summary>
        /// Instance identifier.
        /// </summary>
        Guid ModuleInstanceID { get; }

        /// <summary>
        /// Gets the module profile version.
        /// </summary>
        Version ModuleProfileVersion { get; }

        /// <summary>
        /// Gets the CCW min. version.
        /// </summary>
        Version MinCCWVersion { get; }

        /// <summary>
        /// Gets the FW OS min. version.
        /// </summary>
        Version MinFWOSVersion { get; }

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
        /// Indicates whether the module configuration data changed.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// Gets whether CCW connects to the controller or not.
        /// If CCW is already Online, return true. Otherwise return false. 
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Check if the give module instance is of same type. Expert and Shared purposes.
        /// </summary>
        /// <param name="module">Module to compare</param>
        /// <returns>True if given module instance matches else false</returns>
        bool IsSupportedModuleType(IIOModule module);

        /// <summary>
        /// Gets default page identifier.
        /// </summary>
        Guid DefaultPageID { get; }

        /// <summary>
        /// Add multiple instances of module pages to module page manager.
        /// </summary>
        SortedList<int, ModulePageInfo> PageInfoInstances { get; }

        /// <summary>
        /// Gets the configuration page specified by user.
        /// </summary>
        /// <param name="pageID">The page unique ID.</param>
        /// <param name="catalogName">The catalog name string information.</param>
        /// <param name="fwOSVersion">The firmware OS version.</param>
        /// <returns>The target page instance.</returns>
        IConfigPage GetConfigPage(Guid pageID, string catalogName, Version fwOSVersion);

        /// <summary>
        /// Gets the supported Slot.
        /// </summary>
        ushort SupportedSlot { get; }

        /// <summary>
        /// Updates the name of the configuration data based on the input provided.
        /// Implemented by the Module Management Class.
        /// </summary>
        /// <param name="name">byte name of the configuration data to be updated</param>
        /// <param name="newData">newData to be stored in configuration data</param>
        /// <returns>Parameter to indicate completion of the Update of Configuration Data</returns>
        bool UpdateConfigurationData(string name, object newData);

        /// <summary>
        /// Update module configuration data.
        /// </summary>
        /// <param name="newData">The byte dat to write.</param>
        /// <param name="mask">The mask to clear the bits.</param>
        /// <param name="byteOffset">The offset value to write.</param>
        /// <returns>True, if the update succeeded. Otherwise false.</returns>
        bool UpdateConfigurationData(byte newData, byte mask, int byteOffset);

        /// <summary>
        /// Update module configuration data.
        /// </summary>
        /// <param name="newData">The byte dat to write.</param>
        /// <param name="mask">The mask to clear the bits.</param>
        /// <param name="byteOffset">The offset value to write.</param>
        /// <returns>True, if the update succeeded. Otherwise false.</returns>
        bool UpdateConfigurationData(ushort newData, ushort mask, int byteOffset);

        /// <summary>
        /// Update module configuration data.
        /// </summary>
        /// <param name="newData">The byte dat to write.</param>
        /// <param name="mask">The mask to clear the bits.</param>
        /// <param name="byteOffset">The offset value to write.</param>
        /// <returns>True, if the update succeeded. Otherwise false.</returns>
        bool UpdateConfigurationData(uint newData, uint mask, int byteOffset);

        /// <summary>
        /// Update module configuration data.
        /// </summary>
        /// <param name="newData">The byte dat to write.</param>
        /// <param name="mask">The mask to clear the bits.</param>
        /// <param name="byteOffset">The offset value to write.</param>
        /// <returns>True, if the update succeeded. Otherwise false.</returns>
        bool UpdateConfigurationData(ulong newData, ulong mask, int byteOffset);

        /// <summary>
        /// Update module configuration data.
        /// </summary>
        /// <param name="newData">The byte dat to write.</param>
        /// <param name="length">The update length.</param>
        /// <param name="byteOffset">The offset value to write.</param>
        /// <returns>True, if the update succeeded. Otherwise false.</returns>
        bool UpdateConfigurationData(byte[] newData, int length, int byteOffset);

        /// <summary>
        /// Gets the current module's id given it is being used by the current module
        /// </summary>
        /// <returns>Returns -1 if it is either not initialized or does not have an Id. Otherwise returns the current module Id.</returns>
        int GetModuleSlotId();
    }
}
