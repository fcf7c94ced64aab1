using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IIOModuleManager Interface
    /// Module owner, external module design this interface meaning get module information from IO tools and init itself.
    /// The external module will dispose this class.
    /// </summary>
    public interface IIOModuleManager : IDisposable
    {
        /// <summary>
        /// The event occurs after module configuration change complete.
        /// This will be trigger by GUI editor chagned.
        /// </summary>
        event EventHandler<ModuleConfigChangedEventArgs> IOModuleConfigChanged;

        /// <summary>
        /// The event is fired after moduel is selected.
        /// </summary>
        event EventHandler<ModuleSelectedEventArgs> ModuleSeleted;

        /// <summary>
        /// The event is fired before module drag and drop operation.
        /// </summary>
        event EventHandler<ModuleDragAndDropEventArgs> ModuleBeginDrag;

        /// <summary>
        /// The event is fired after module drag and drop operation.
        /// </summary>
        event EventHandler<ModuleDragAndDropEventArgs> ModuleEndDrag;

        /// <summary>
        /// This method will trigger IOModuleConfigChanged and fire the event.
        /// </summary>
        /// <param name="targetType">Target module type</param>
        void OnConfiguraionChanged(ModuleType targetType);

        /// <summary>
        /// Get IO Framework version information
        /// </summary>
        /// <returns>IO Framework version info</returns>
        Version GetIOFrameworkVersionInfo();

        /// <summary>
        /// Attach to the module keeper.
        /// Module host must call this method first.
        /// </summary>
        /// <param name="moduleKeeper">The module keeper object from module host.</param>
        void AttachToModuleKeeper(IModuleKeeper moduleKeeper);

        /// <summary>
        /// Create a module profile module page info class instance.
        /// </summary>
        /// <param name="module">The module object.</param>
        /// <returns>IModuleConfigPageMgr</returns>
        IModuleConfigPageMgr CreateModuleProfileInstance(IIOModule module);

        /// <summary>
        /// Get the module editor control which is hosted by IO framework.
        /// </summary>
        /// <param name="moduleID">Module ID. The range is 1-31, reserved field 0.</param>
        /// <param name="pageIdentifier">Module page identifer.</param>
        /// <returns>Return module editor user control instance.</returns>
        UserControl GetModuleEditorControl(byte moduleID, Guid pageIdentifier);

        /// <summary>
        /// Find the config page based on the information of module which implement IModuleCatalogInfo, it's specified page ID.
        /// </summary>
        /// <param name="module">The module information implement interface IModuleCatalogInfo</param>
        /// <param name="pageID">The page ID</param>
        /// <returns>Returns the instance inherited from IConfigPage.</returns>
        /// <exception cref="ArgumentException">The argument is null or empty</exception>
        /// <exception cref="PageDefinitionException">Page definition error</exception>
        /// <exception cref="ProfileLoaderException">Provider loader error</exception>
        IConfigPage FindConfigPage(IIOModule module, Guid pageID);

        /// <summary>
        /// Indicates whether CCW connected to the controller.
        /// </summary>
        bool IsOnline { get; }

        /// <summary>
        /// Get module instance base on the upModuleID, vendorID, prod type, product code and revision.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Prod type.</param>
        /// <param name="prodCode">Prod code.</param>
        /// <param name="revision">Major revision and minor revision.</param>
        /// <returns>Return module instance.</returns>
        IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision);

        /// <summary>
        /// Get module instance base on the upModuleID, vendorID, prod type, product code and revision.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="prodType">Prod type.</param>
        /// <param name="prodCode">Prod code.</param>
        /// <param name="revision">Major revision and minor revision.</param>
        /// <param name="errorMsg">Error message about unsupported revision</param>
        /// <returns>Return module instance.</returns>
        IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision,
            out string errorMsg);


        /// <summary>
        /// Get module instance base on the vendorID, physical ID and revision.
        /// </summary>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="physicalID">physical id base on cip class (read only)</param>
        /// <param name="revision">Major revision and minor revision.</param>
        /// <returns>Return module instance.</returns>
        IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision);

        /// <summary>
        /// Get the suitable IO module that has same vendorID, productType and productCode and
        /// max revision by comparing with the parameter revision.
        /// </summary>
        /// <param name="vendorID">Vendor ID.</param>
        /// <param name="productType">Prod type.</param>
        /// <param name="productCode">Prod code.</param>
        /// <param name="slot">Module slot.</param>
        /// <returns>Return module instance.</returns>
        IIOModule GetSuitableIOModule(ushort vendorID, ushort productType, ushort productCode, ushort slot);

        /// <summary>
        /// Get matching module list based the up module ID, vendor ID, prod type, prod code.
        /// </summary>
        /// <param name="upModuleID">The up module ID. Nullable.</param>
        /// <param name="vendorID">The vendor ID.</param>
        /// <param name="prodType">The product type.</param>
        /// <param name="prodCode">The product code.</param>
        /// <returns>Return IO module list.</returns>
        IList<IIOModule> GetIOModules(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode);

        /// <summary>
        /// Get matching module list based the up modulue ID and vendor ID.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The vendor ID.</param>
        /// <returns>Return IO module list.</returns>
        IList<IIOModule>  GetUPIOModules(ushort upModuleID, ushort vendorID);

        /// <summary>
        /// Get matching module based the vendor ID, physical ID and revision.
        /// </summary>
        /// <param name="vendorID">The vendor ID.</param>
        /// <param name="physicalID">The physical ID.</param>
        /// <param name="revision">Major revision and minor revision</param>
        /// <param name="errorMsg">Error message about unsupported revision</param>
        /// <returns>Return module instance.</returns>
        IIOModule GetIOModule(ushort vendorID, ushort physicalID, ushort revision, out string errorMsg);
        
        /// <summary>
        /// Get catalog base on the up module ID, vendor ID, prod type and prod code.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <returns>Return catalog string by parameter. Otherwise empty string.</returns>
        string GetCatalogNameFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode);

        /// <summary>
        /// Get module icon base on the up module ID, vendor ID, prod type and prod code.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The Module revsion.</param>
        /// <returns>Return icon of module by parameter. Otherwise null.</returns>
        Image GetModuleImageFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision);

        /// <summary>
        /// Get catalog base on the up module ID, vendor ID, prod type and prod code.
        /// Exact catalog
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <returns>Catalog.</returns>
        string GetModuleCatalogFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode);

        /// <summary>
        /// Get module default configuration data from module profile base on the up module ID, vendor ID, prod type, prod code and revision.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Module vendor ID.</param>
        /// <param name="prodType">Module product type.</param>
        /// <param name="prodCode">Module product code.</param>
        /// <param name="revision">Module revision.</param>
        /// <returns>Return configuration data. Otherwise null.</returns>
        byte[] GetModuleConfigDataFromModuleProfile(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode,
            ushort revision);

        /// <summary>
        /// Get module page list base on module up module ID, vendor ID, prod type, product code and revision.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Module vendor ID.</param>
        /// <param name="prodType">Module product type.</param>
        /// <param name="prodCode">Module product code.</param>
        /// <param name="revision">The module revision.</param>
        /// <param name="lcid">Locale identifier</param>
        /// <returns>IO module's package information list</returns>
        SortedList<int, ModulePageInfo> GetModulePageList(
            ushort? upModuleID,
            ushort vendorID,
            ushort prodType, 
            ushort prodCode,
            ushort revision, int lcid);

        /// <summary>
        /// Perform IO Module Profile version check
        /// </summary>
        /// <param name="module">Module to check.</param>
        /// <returns>True if the IO module profile is compatible with IO Framework version.</returns>
        bool DoVersionCheck(IIOModule module);

        /// <summary>
        /// Perform CCW version check.
        /// </summary>
        /// <param name="module">Module to check.</param>
        /// <returns>True if the IO module profile is compatible with CCW version Otherwise false.</returns>
        bool DoCCWVersionCheck(IIOModule module);

        /// <summary>
        /// Perform check to confirm if the IO module profile supports the slot.
        /// Expert and shared purpose
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="venderID">The vendorID.</param>
        /// <param name="prodType">The product Type</param>
        /// <param name="prodCode">The product Code</param>
        /// <param name="slot">The supported Slot check against module profile.</param>
        /// <param name="errorMsg">The error message of check.</param>
        /// <returns>True if the slot is supported for module profile.</returns>
        bool IsSupportedSlot(ushort? upModuleID, ushort venderID, ushort prodType, ushort prodCode, ushort slot,
            out string errorMsg);

        /// <summary>
        /// Perform check to confirm if the IO module profile supports the slot.
        /// Expert and shared purpose
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The vendor ID.</param>
        /// <param name="prodType">The product type</param>
        /// <param name="prodCode">The product code</param>
        /// <param name="revision">The product revision</param>
        /// <param name="slot">The supported Slot check against module profile.</param>
        /// <returns>True if the slot is supported for module profile.</returns>
        bool IsSupportedSlot(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ushort slot);

        /// <summary>
        /// Perform comparison to confirm if the module off the IO module profile supports the slot.
        /// Expert and shared purpose
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The vendor ID.</param>
        /// <param name="prodType">The product type</param>
        /// <param name="prodCode">The product code</param>
        /// <param name="revision">The product revision</param>
        /// <param name="slot">The supported Slot check against module profile.</param>
        /// <param name="errMsg">The error message.</param>
        /// <returns>True if the slot is supported for module profile.</returns>
        bool IsSupportedSlot(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ushort slot,
            out string errMsg);

        /// <summary>
        /// Perform comparison to confirm if the module off the IO module profile is supported.
        /// Expert and shared purpose
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The vendor ID.</param>
        /// <param name="prodType">The product type</param>
        /// <param name="prodCode">The product code</param>
        /// <param name="revision">The product revision</param>
        /// <returns>True if the module is one of a supported module.</returns>
        bool IsModuleSupported(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision);

        /// <summary>
        /// Query module profiles by framework version and module type.
        /// </summary>
        /// <param name="moduleCategory">Specified module category.</param>
        /// <param name="slot">Specified slot.</param>
        /// <returns>List of IOModule.</returns>
        IList<IIOModule> QueryFrameworkModules(Categories moduleCategory = Categories.AllCategories, int slot = 0);

        /// <summary>
        /// Validate module configuration data
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Module vendor ID.</param>
        /// <param name="prodType">Module product type.</param>
        /// <param name="prodCode">Module product code.</param>
        /// <param name="revision">Module revision.</param>
        /// <param name="configurationData">Configuration data to update</param>
        /// <param name="errorList">Error List returned from Validation.</param>
        /// <returns>True if validation is successful otherwise false</returns>
        bool ValidateModuleConfigData(
            ushort? upModuleID,
            ushort vendorID,
            ushort prodType, 
            ushort prodCode,
            ushort revision,
            byte[] configurationData,
            out List<string> errorList);

        /// <summary>
        /// Validate module configuration data
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Module vendor ID.</param>
        /// <param name="prodType">Module product type.</param>
        /// <param name="prodCode">Module product code.</param>
        /// <param name="revision">Module revision.</param>
        /// <param name="slotID">Module ID. The moduleID.. </param>
        /// <param name="errorList">Error List returned from Validation.</param>
        /// <returns>True if validation is successful otherwise false</returns>
        bool ValidateModuleConfigData(
            ushort? upModuleID, 
            ushort vendorID, 
            ushort prodType, 
            ushort prodCode, 
            ushort revision,
            ushort slotID, 
            out List<string> errorList);

        /// <summary>
        /// Returns a module name string base on provided parameters.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">Module vendor ID.</param>
        /// <param name="revision">Module revision.</param>
        /// <returns>Returns the module name</returns>
        string GetIOModuleName(ushort? upModuleID, ushort vendorID, ushort revision);

        /// <summary>
        /// Retrieves the module keeper
        /// </summary>
        /// <returns>Returns the module keeper</returns>
        IModuleKeeper GetModuleKeeper();

        /// <summary>
        /// Called to fire the event to notify when the module is selected for a change revision
        /// </summary>
        /// <param name="e">Selected module Arguments</param>
        void FireModuleSelectedForChangeRevision(ModuleSelectedEventArgs e);
    }
}
