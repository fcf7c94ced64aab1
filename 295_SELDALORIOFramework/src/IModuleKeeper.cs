using SELDALOR.DataAccessor;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using System;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IModuleKeeper interface
    /// </summary>
    public interface IModuleKeeper
    {
        /// <summary>
        /// Gets whether CCW connects to the controller or not.
        /// If CCW is already Online, return true. Otherwise return false.
        /// </summary>
        /// <returns>True if CCW is already online otherwise false</returns>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the IO Module Manager if available from the I/O Framework.
        /// </summary>
        IIOModuleManager IOModuleMgr { get; }

        /// <summary>
        /// Online state changed event.
        /// When CCW is online or offline and disconnect with controller, fire this event.
        /// </summary>
        event EventHandler<OnlineStateChangeEventArgs> OnlineStateChanged;

        /// <summary>
        /// Occures when controller state is changed
        /// </summary>
        event EventHandler<ControllerStateChangedEventArgs> ControllerStateChanged;

        /// <summary>
        /// Occures when module configuration date is refreshed
        /// </summary>
        event EventHandler ConfigDataRefreshed;

        /// <summary>
        /// occures when Assembly values are changed
        /// </summary>
        event EventHandler CIPObjectDataChanged;

        /// <summary>
        /// start build event
        /// </summary>
        event EventHandler StartBuild;

        /// <summary>
        /// Project is open event
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectOpen;

        /// <summary>
        /// Project is closed event
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectClosed;

        /// <summary>
        /// Project is imported event
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectImproted;

        /// <summary>
        /// Project is exported event
        /// </summary>
        event EventHandler<ProjectEventArgs> ProjectExported;

        /// <summary>
        /// before module download event
        /// </summary>
        event EventHandler BeforeDownload;

        /// <summary>
        /// module is downloaded event
        /// </summary>
        event EventHandler AfterDownload;

        /// <summary>
        /// before module upload event
        /// </summary>
        event EventHandler BeforeUpload;

        /// <summary>
        /// module is uploaded event
        /// </summary>
        event EventHandler AfterUpload;

        /// <summary>
        /// Gets ccw version.
        /// </summary>
        /// <returns>CCW version</returns>
        Version GetCCWVersionInfo();

        /// <summary>
        /// Get Controller Firmware OS Version
        /// </summary>
        /// <returns>Version number</returns>
        Version GetControllerFWOSVersion();

        /// <summary>
        /// Get controller catalog.
        /// </summary>
        /// <returns>Controller catalog name</returns>
        string GetControllerCatalogName();

        /// <summary>
        /// Get number of Universal Port Expansion Modules
        /// </summary>
        /// <returns>number of UPMs</returns>
        int GetNumOfUPM();

        /// <summary>
        /// Get the number of NEOS Modules connected to the Controller.
        /// </summary>
        /// <returns>The number of NEOS connected to the controller</returns>
        int GetNumOfNEO();

        /// <summary>
        /// Checks if the given module id is marked empty or not.
        /// moduleID == 0 is reserved slot and will return true by default.
        /// </summary>
        /// <param name="moduleID">Id of the module</param>
        /// <returns>True if empty otherwise false</returns>
        bool IsEmptySlot(byte moduleID);

        /// <summary>
        /// Gets the module specfic information
        /// given the module id and module type.
        /// </summary>
        /// <param name="moduleID">Module ID</param>
        /// <param name="upModuleID">The up module ID. Passed by ref. Nullable. Not Nullable for UPM</param>
        /// <param name="vendorID">Module vendor ID. Passed by ref.</param>
        /// <param name="prodType">Module product type. Passed by ref.</param>
        /// <param name="prodCode">Module product code. Passed by ref.</param>
        /// <param name="revision">Module revision. Passed by ref.</param>
        /// <param name="dataAccessor">Module data accessor. Passed by ref.</param>
        /// <returns>
        /// Returns true if information obtained successfully.
        /// </returns>
        bool GetModuleInfoFromCCW(
            byte moduleID,
            ref ushort? upModuleID,
            ref ushort vendorID,
            ref ushort prodType,
            ref ushort prodCode,
            ref ushort revision,
            ref IConfigDataAccessor dataAccessor);

        /// <summary>
        /// Gets the module data accesser from device model
        /// </summary>
        /// <param name="moduleID">The ModuleId</param>
        /// <param name="dataAccessor">The IConfigDataAccessor object</param>
        /// <returns>True if the dataAccessor is filled with the Module DataAccessor associated with the module id.</returns>
        bool GetDataAccessor(byte moduleID, ref IConfigDataAccessor dataAccessor);

        /// <summary>
        /// Gets the execpted searched record id in the module table.
        /// </summary>
        /// <param name="slot">the specified slot</param>
        /// <param name="moduleType">Specified module type</param>
        /// <returns>Returns the moduleID searched for, otherwise 0</returns>
        ushort GetModuleID(uint slot, ModuleType moduleType);

        /// <summary>
        /// Gets the actual record count in the module table.
        /// </summary>
        /// <param name="upModuleID">The up module ID. Nullable. Not Nullable for UPM</param>
        /// <param name="vendorID">The vendor id for the module</param>
        /// <param name="prodType">The product type of the module</param>
        /// <param name="prodCode">The product code of the module</param>
        /// <param name="revision">The revision number of the module.</param>
        /// <param name="moduleType">Module type</param>
        ushort GetModuleCount(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision, ModuleType moduleType);

        /// <summary>
        /// Retrieves the Vendor ID, Product Type, Product Code and Revision for installed
        /// Dissimilar Module with the specfied slot.
        /// </summary>
        /// <param name="slot">The module slot to search on.</param>
        /// <param name="vendorID">Vendor ID value of the specified module.</param>
        /// <param name="productType">Product Type value of the specified module.</param>
        /// <param name="productCode">Product Code value of the specified module.</param>
        /// <param name="revision">Revision value of the specified module.</param>
        void GetPhysicalExpansionModuleInfo(ushort slot, 
            out ushort vendorID, 
            out ushort productType, 
            out ushort productCode, 
            out ushort revision);
    }
}
