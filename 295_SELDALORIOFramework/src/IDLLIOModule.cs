using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using SELDALOR.DataAccessor;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// All Micro800 IO modules (including dll-module)
    /// </summary>
    public interface IIOModuleEx : IIOModule, System.IComparable<IIOModule>
    {
        /// <summary>
        /// Gets the configuration page information set.
        /// </summary>
        /// <param name="lcid">The language culture identifier.</param>
        /// <returns></returns>
        SortedList<int, ModulePageInfo> GetConfigPageInfoSet(int lcid);

        /// <summary>
        /// Retrieves the module description for the specified language code.
        /// </summary>
        /// <param name="lcid">lanuge code id</param>
        /// <returns></returns>
        string GetModuleDescription(int lcid);

        /// <summary>
        /// Gets the page class name with page identifier.
        /// </summary>
        /// <param name="pageID">The page identifier.</param>
        /// <returns></returns>
        string GetPageClassNameWithPageID(System.Guid pageID);

        /// <summary>
        /// Gets the default page unique identifier.
        /// </summary>
        /// <returns></returns>
        System.Guid GetDefaultPageGuid();

        /// <summary>
        /// Gets the default configuration data.
        /// </summary>
        /// <returns></returns>
        byte[] GetDefaultConfigData();

        /// <summary>
        /// Determines whether [is supported slot] [the specified slot].
        /// </summary>
        /// <param name="slot">The slot.</param>
        /// <returns></returns>
        bool IsSupportedSlot(int slot);

        /// <summary>
        /// Determines whether [is supported controller] [the specified controller type].
        /// </summary>
        /// <param name="controllerType">Type of the controller.</param>
        /// <returns></returns>
        bool IsSupportedController(string controllerType);

        /// <summary>
        /// Module Types the equals.
        /// </summary>
        /// <param name="module">The module.</param>
        /// <returns></returns>
        bool ModuleTypeEquals(IIOModule module);

        /// <summary>
        /// Updates the module configuration data.
        /// </summary>
        /// <param name="module">The module.</param>
        void UpdateModuleConfigurationData(IIOModule module);

        /// <summary>
        /// Updates the module configuration data.
        /// </summary>
        /// <param name="dataAccessor">The data accessor.</param>
        void UpdateModuleConfigurationData(IConfigDataAccessor dataAccessor);

        /// <summary>
        /// Updates if this module is optional.
        /// </summary>
        /// <param name="isOptionalModule">Value indicating if module is optional.</param>
        void UpdateIsOptionalModule(bool isOptionalModule);

        /// <summary>
        /// Updates the vendor identifier.
        /// </summary>
        /// <param name="vendorID">The vendor identifier.</param>
        void UpdateVendorID(System.UInt16 vendorID);

        /// <summary>
        /// Updates the type of the product.
        /// </summary>
        /// <param name="prodType">Type of the product.</param>
        void UpdateProductType(System.UInt16 prodType);

        /// <summary>
        /// Updates the product code.
        /// </summary>
        /// <param name="prodCode">The product code.</param>
        void UpdateProductCode(System.UInt16 prodCode);

        /// <summary>
        /// Updates the revision.
        /// </summary>
        /// <param name="revision">The revision.</param>
        void UpdateRevision(System.UInt16 revision);

        /// <summary>
        /// Updates the up module identifier.
        /// </summary>
        /// <param name="upModuleID">The up module identifier.</param>
        void UpdateUpModuleID(System.UInt16? upModuleID);

        /// <summary>
        /// Updates the defautl config data.
        /// </summary>
        /// <param name="configData">The configuration data.</param>
        void UpdateDefConfigData(IConfigDataAccessor configData);

        /// <summary>
        /// Updates the image.
        /// </summary>
        /// <param name="image">The image.</param>
        void UpdateImage(Image image);

        /// <summary>
        /// Updates the name of the catalog.
        /// </summary>
        /// <param name="catalogName">Name of the catalog.</param>
        void UpdateCatalogName(string catalogName);

        /// <summary>
        /// Updates the module identifier.
        /// </summary>
        /// <param name="moduleID">The module identifier.</param>
        void UpdateModuleID(byte moduleID);

        /// <summary>
        /// Updates the number of inputs.
        /// </summary>
        /// <param name="numOfInputs">The number of inputs.</param>
        void UpdateNumOfInputs(byte numOfInputs);

        /// <summary>
        /// Updates the number of outputs.
        /// </summary>
        /// <param name="numOfOutputs">The number of outputs.</param>
        void UpdateNumOfOutputs(byte numOfOutputs);

        /// <summary>
        /// Updates the number configuration words.
        /// </summary>
        /// <param name="numOfConfigWords">The number configuration words.</param>
        void UpdateNumOfConfigWords(byte numOfConfigWords);

        /// <summary>
        /// Updates the number of status.
        /// </summary>
        /// <param name="numOfStatus">The number of status.</param>
        void UpdateNumOfStatus(byte numOfStatus);

        /// <summary>
        /// Updates the number of controls.
        /// </summary>
        /// <param name="numOfControls">The number of controls.</param>
        void UpdateNumOfControls(byte numOfControls);

        /// <summary>
        /// Sets the offset for the status entries.
        /// </summary>
        void UpdateStatusOffset(byte offset);

        /// <summary>
        /// Sets the offset for the control entries.
        /// </summary>
        void UpdateControlOffset(byte offset);

        /// <summary>
        /// Updates the module information.
        /// </summary>
        /// <param name="src">The source.</param>
        void UpdateModuleInfo(IIOModule src);
    }

    /// <summary>
    /// Interface for exposing methods relevant to DLL Loaded modules
    /// </summary>
    public interface IDLLIOModule : IIOModuleEx
    {
        /// <summary>
        /// Gets the name of the assembly.
        /// </summary>
        string AssemblyName { get;  }
        /// <summary>
        /// Gets the name of the page manager class.
        /// </summary>
        string PageMgrClassName { get; }
    }
}
