using SELDALOR.DataAccessor;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IModuleCatalogManager
    /// Maintain module catalog information
    /// </summary>
    public interface IModuleCatalogManager
    {
        /// <summary>
        /// Get all fw modules
        /// </summary>
        /// <returns>Module list</returns>
        List<IIOModule> GetAllModules();

        /// <summary>
        /// Get framework modules
        /// </summary>
        /// <returns>Module list</returns>
        List<IIOModule> GetIOFrameworkModules();

        /// <summary>
        /// Get module information.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The current revision.</param>
        /// <param name="dataAccessor">The module data accessor</param>
        /// <returns>The matching module.</returns>
        IIOModule GetIOModule(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision,
            IConfigDataAccessor dataAccessor);

        /// <summary>
        /// Get module information.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <returns>The matching module list.</returns>
        IList<IIOModule> GetIOModules(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode);

        /// <summary>
        /// Get assembly value.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module revision</param>
        /// <returns>String delimited by comma.</returns>
        string GetAssemblyValue(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision);

        /// <summary>
        /// Get class value.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module revision</param>
        /// <returns>String delimited by comma.</returns>
        string GetClassValue(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode,
            ushort revision);


        /// <summary>
        /// GetModuleProfilePath
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module revision</param>
        /// <returns>Module profile xml full path.</returns>
        string GetModuleProfilePath(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode,
            ushort revision);

        /// <summary>
        /// Get module's catalog
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <returns>Module catalog.</returns>
        string GetModuleCatalog(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode);


        /// <summary>
        /// Get module config page information set
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module Revsion.</param>
        /// <param name="lcid">Locale identifier</param>
        /// <returns>New info list.</returns>
        SortedList<int, ModulePageInfo> GetConfigPageInfoSet(
            ushort? upModuleID,
            ushort vendorID,
            ushort prodType,
            ushort prodCode,
            ushort revision,
            int lcid);

        /// <summary>
        /// Get module configuration data.
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module revision.</param>
        /// <returns>Module configuration data.</returns>
        byte[] GetModuleConfigData(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode,
            ushort revision);


        /// <summary>
        /// Get module image
        /// </summary>
        /// <param name="upModuleID">The up module ID.</param>
        /// <param name="vendorID">The module under controller vendor ID.</param>
        /// <param name="prodType">The module under controller product type.</param>
        /// <param name="prodCode">The module under controller product code.</param>
        /// <param name="revision">The module Revision</param>
        /// <returns>Image</returns>
        Image GetModuleImage(ushort? upModuleID, ushort vendorID, ushort prodType, ushort prodCode, ushort revision);
    }
}
