using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.DataAccessor;
using SELDALOR.MSP.ModuleProfileLoader.Base;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Collections;
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;
using SELDALOR.MSP.ModuleProfileLoader;
using SELDALOR.MSP.Utilities;
using System.Resources;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IO module whose configuration pages are provided by an assembly
    /// </summary>
    public class DLLIOModule : IDLLIOModule
    {
        #region Private Members

        /// <summary>
        /// Container for all the IOModule information which is common across all types
        /// </summary>
        private IIOModuleEx ioModule;

        /// <summary>
        /// Name of the assembly containing the page configuration code
        /// </summary>
        private string assemblyName_;

        /// <summary>
        /// Name of the page manager class
        /// </summary>
        private string pageMgrClassName_;

        #endregion

        #region Public Methods

        /// <summary>
        /// ToString Method
        /// </summary>
        /// <returns>String Object</returns>
        public override string ToString()
        {
            return this.CatalogName;
        }

        #endregion

        #region Constructors
        /// <summary>
        /// All module data goes into the wrapped ioModule; this class only keeps the assembly and
        /// page manager class names itself.
        /// </summary>
        public DLLIOModule(IModuleCatalogInfo catalogInfo, IDllModule module, string assemblyName,
                           string pageMgrClassName, string profileFolderPath, IModuleConfigPageMgr moduleConfigPageMgr)
        {
            this.assemblyName_  = assemblyName;
            this.pageMgrClassName_ = pageMgrClassName;
            // The module is wrapped even when null arguments are given, so ioModule is non-null
            // after this constructor and null only after the parameterless one.
            InitializeBasicModuleInfo(catalogInfo, module, moduleConfigPageMgr, profileFolderPath);
        }        

        /// <summary>
        /// Constructor
        /// </summary>
        public DLLIOModule()
            : base()
        {
            
        }
        #endregion

        #region Private/Helper Methods

        /// <summary>
        /// Initializes this object from the specified module info
        /// </summary>
        /// <param name="module"></param>
        private void InitializeBasicModuleInfo(IModuleCatalogInfo catalogInfo, IDllModule module, IModuleConfigPageMgr moduleConfigPageMgr, string profileFolderPath)
        {
            ioModule = new IOModule(catalogInfo, module, moduleConfigPageMgr, profileFolderPath);
        }

        #endregion

        #region Public Methods

        ///<summary>
        /// Gets the name of the assembly containing the page configuration code
        ///</summary>
        public string AssemblyName
        {
            get
            {
                return this.assemblyName_;
            }
        }

        ///<summary>
        /// Gets the name of the page manager class
        ///</summary>
        public string PageMgrClassName
        {
            get
            {
                return this.pageMgrClassName_;   
            }
        }


        /// <summary>
        /// Get Config Page Info Set
        /// </summary>
        /// <param name="lcid"></param>
        /// <returns></returns>
        public System.Collections.Generic.SortedList<int, ModulePageInfo> GetConfigPageInfoSet(int lcid)
        {
            // A module made by the parameterless constructor has no ioModule; every member here
            // then returns a neutral value (null, 0, false, empty string or Guid.Empty) rather
            // than throwing.
            if(this.ioModule == null)
            {
                return null;
            }
            return ioModule.GetConfigPageInfoSet(lcid);
        }

        /// <summary>
        /// Gets the module's description in the specified language
        /// </summary>
        /// <param name="lcid">LCID</param>
        /// <returns></returns>
        public string GetModuleDescription(int lcid)
        {
            if (this.ioModule == null)
            {
                return null;
            }
            return this.ioModule.GetModuleDescription(lcid);
        }

        /// <summary>
        /// Gets the class name corresponding to a page GUID
        /// </summary>
        /// <param name="pageID">Page GUID</param>
        /// <returns>The class name if found</returns>
        public string GetPageClassNameWithPageID(Guid pageID)
        {
            if (this.ioModule == null)
            {
                return null;
            }
            return this.ioModule.GetPageClassNameWithPageID(pageID);
        }

        /// <summary>
        /// Gets the default page GUID
        /// </summary>
        /// <returns></returns>
        public Guid GetDefaultPageGuid()
        {
            if (this.ioModule == null)
            {
                return Guid.Empty;
            }
            return this.ioModule.GetDefaultPageGuid();
        }

        /// <summary>
        /// Gets the default configuration data
        /// </summary>
        /// <returns></returns>
        public byte[] GetDefaultConfigData()
        {
            if (this.ioModule == null)
            {
                return null;
            }
            return this.ioModule.GetDefaultConfigData();
        }

        ///<summary>
        ///Helper function to check if the provided slot number is supported
        ///</summary>
        public bool IsSupportedSlot(int slot)
        {
            if (this.ioModule == null)
            {
                return false;
            }
            return this.ioModule.IsSupportedSlot(slot);
        }

        /// <summary>
        /// Helper function to check if the given controller type is supported
        /// </summary>
        public bool IsSupportedController(string controllerType)
        {
            if (this.ioModule == null)
            {
                return false;
            }
            return this.ioModule.IsSupportedController(controllerType);
        }

        /// <summary>
        /// Checks if the provided module object is of same type as the current module
        /// </summary>
        public bool ModuleTypeEquals(IIOModule module)
        {
            if (this.ioModule == null)
            {
                return false;
            }
            return this.ioModule.ModuleTypeEquals(module);
        }

        /// <summary>
        /// Updates the info into the IConfigData of the provided module
        /// </summary>
        public void UpdateModuleConfigurationData(IIOModule module)
        {
            // Update methods silently do nothing when there is no module info, so callers cannot
            // tell a skipped update from a successful one.
            if(this.ioModule != null)
            {
                this.ioModule.UpdateModuleConfigurationData(module);
            }
        }

        /// <summary>
        /// Updates the info into the provided IConfigData object
        /// </summary>
        public void UpdateModuleConfigurationData(IConfigDataAccessor dataAccessor)
        {
            if (this.ioModule != null)
            {
                this.ioModule.UpdateModuleConfigurationData(dataAccessor);
            }
        }

        /// <summary>
        /// Clones the current object and returns an instance of it.
        /// </summary>
        /// <returns>a new object of clone type</returns>
        public IIOModule Clone()
        {
            // Only an IOModule exposes the profile path, page manager and underlying module; any
            // other IIOModuleEx yields nulls for all three in the copy.
            IOModule ioModule = this.ioModule as IOModule;
            IDllModule dllModule = ioModule == null ? null : ioModule.Module as IDllModule;
            string folderPath = ioModule == null ? null : ioModule.ProfileFolderPath;
            IModuleConfigPageMgr pageMgr = ioModule == null ? null : ioModule.ModuleConfigPageMgr;
            // CatalogInfo builds a fresh ModuleCatalogInfo from the current values, so names
            // changed through the Update methods carry into the clone, while other updated fields
            // such as vendor ID or revision are not copied across.
            return new DLLIOModule(this.CatalogInfo, dllModule, this.AssemblyName,
                                    this.PageMgrClassName, folderPath, pageMgr);           
        }

        /// <summary>
        /// Updates the IsOptionalModule field of the current module-instance
        /// </summary>
        /// <param name="isOptionalModule"></param>
        public void UpdateIsOptionalModule(bool isOptionalModule)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateIsOptionalModule(isOptionalModule);
        }

        /// <summary>
        /// Updates the vendor id field of the current module instance
        /// </summary>
        /// <param name="vendorID"></param>
        public void UpdateVendorID(ushort vendorID)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateVendorID(vendorID);
        }

        /// <summary>
        /// Updates the product type field of the current module instance
        /// </summary>
        /// <param name="prodType"></param>
        public void UpdateProductType(ushort prodType)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateProductType(prodType);
        }

        /// <summary>
        /// Updates the product code field of the current module instance
        /// </summary>
        /// <param name="prodCode"></param>
        public void UpdateProductCode(ushort prodCode)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateProductCode(prodCode);
        }

        /// <summary>
        /// Updates the revision field of the current module instance
        /// </summary>
        /// <param name="revision"></param>
        public void UpdateRevision(ushort revision)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateRevision(revision);
        }

        /// <summary>
        /// UpModuleID
        /// </summary>
        /// <param name="upModuleID"></param>
        public void UpdateUpModuleID(ushort? upModuleID)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateUpModuleID(upModuleID);
        }

        ///<summary>
        /// update configuration attribute data
        ///</summary>
        ///<param name="configData"></param>
        public void UpdateDefConfigData(IConfigDataAccessor configData)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateDefConfigData(configData);
        }

        /// <summary>
        /// Update image
        /// </summary>
        /// <param name="image"></param>
        public void UpdateImage(System.Drawing.Image image)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateImage(image);
        }

        /// <summary>
        /// Update CatalogName which is identifier of the module
        /// </summary>
        /// <param name="catalogName"></param>
        public void UpdateCatalogName(string catalogName)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateCatalogName(catalogName);
        }

        /// <summary>
        /// Update module id
        /// </summary>
        /// <param name="moduleID"></param>
        public void UpdateModuleID(byte moduleID)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateModuleID(moduleID);
        }

        /// <summary>
        /// Update input data count
        /// </summary>
        /// <param name="numOfInputs"></param>
        public void UpdateNumOfInputs(byte numOfInputs)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateNumOfInputs(numOfInputs);
        }

        /// <summary>
        /// Update output data count
        /// </summary>
        /// <param name="numOfOutputs"></param>
        public void UpdateNumOfOutputs(byte numOfOutputs)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateNumOfOutputs(numOfOutputs);
        }

        /// <summary>
        /// Update config words count
        /// </summary>
        /// <param name="numOfConfigWords"></param>
        public void UpdateNumOfConfigWords(byte numOfConfigWords)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateNumOfConfigWords(numOfConfigWords);
        }

        /// <summary>
        /// Update status data count
        /// </summary>
        /// <param name="numOfStatus"></param>
        public void UpdateNumOfStatus(byte numOfStatus)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateNumOfStatus(numOfStatus);
        }

        /// <summary>
        /// Update control data count
        /// </summary>
        /// <param name="numOfControls"></param>
        public void UpdateNumOfControls(byte numOfControls)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateNumOfControls(numOfControls);
        }

        /// <summary>
        /// Update the status offset
        /// </summary>
        /// <param name="offset"></param>
        public void UpdateStatusOffset(byte offset)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateStatusOffset(offset);
        }

        /// <summary>
        /// Update the control offset
        /// </summary>
        /// <param name="offset"></param>
        public void UpdateControlOffset(byte offset)
        {
            if (this.ioModule == null)
            {
                return;
            }
            this.ioModule.UpdateControlOffset(offset);
        }

        /// <summary>
        /// copy the module information from the source module object.
        /// </summary>
        /// <param name="src"></param>
        public void UpdateModuleInfo(IIOModule src)
        {
            // A source that is not an IDLLIOModule is ignored entirely, including its common
            // module info, not just the assembly and page manager names.
            IDLLIOModule dllModule = src as IDLLIOModule;
            if (dllModule == null)
            {
                return;
            }
            // The names are copied even when ioModule is null, so a parameterless instance still
            // picks them up.
            this.assemblyName_ = dllModule.AssemblyName;
            this.pageMgrClassName_ = dllModule.PageMgrClassName;
            if (this.ioModule != null)
            {
                this.ioModule.UpdateModuleInfo(src);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Get Module Profile version
        /// </summary>
        public Version ModuleProfileVersion
        {
            get 
            {
                if(this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.ModuleProfileVersion;
            }
        }

        /// <summary>
        /// The IIOModuleCatalogInfo of module.
        /// </summary>
        public IModuleCatalogInfo CatalogInfo
        {
            get
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                // A new catalog info object is built on every read, so two reads are never the
                // same instance and comparing by reference does not detect equal catalogs.
                return new ModuleCatalogInfo(ioModule.CatalogName, ioModule.Category, ioModule.Description, ioModule.ModuleIcon);
            }            
        }

        /// <summary>
        /// Gets the minimum CCW version on which this module is supported
        /// </summary>
        public Version MinCCWVersion
        {
            get
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.MinCCWVersion;
            }
        }

        /// <summary>
        /// Gets the minimum FWOS version on which this module is supported
        /// </summary>
        public Version MinFWOSVersion
        {
            get
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.MinFWOSVersion;
            }
        }

        /// <summary>
        /// Gets the module type
        /// </summary>
        public ushort ModuleType
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ModuleType;
            }
        }

        /// <summary>
        /// Gets the upstream Module ID of this module
        /// </summary>
        public ushort? UpModuleID
        {
            get
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.UpModuleID;
            }
        }

        /// <summary>
        /// Indicates if the module is optional or not
        /// </summary>
        public bool IsOptionalModule
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return false;
                }
                return this.ioModule.IsOptionalModule; 
            }
        }
        
        /// <summary>
        /// Gets the vendor id of this module
        /// </summary>
        public ushort VendorID
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.VendorID; 
            }
        }

        /// <summary>
        /// Gets the product type of this module
        /// </summary>
        public ushort ProductType
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ProductType; 
            }
        }

        /// <summary>
        /// Gets the product code of this module
        /// </summary>
        public ushort ProductCode
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ProductCode; 
            }
        }

        /// <summary>
        /// CatalogName of this IO module.
        /// </summary>
        public string CatalogName
        {
            get 
            {
                if (this.ioModule == null)
                {
                    // Text properties give an empty string without module info, but VendorName
                    // gives null, so callers must handle both.
                    return string.Empty;
                }
                return this.ioModule.CatalogName; 
            }
        }

        /// <summary>
        /// Description of this IO module.
        /// </summary>
        public string Description
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.Description; 
            }
        }

        /// <summary>
        /// The Category that this module belongs to
        /// </summary>
        public Categories Category
        {
            get
            {
                if (this.ioModule == null)
                {
                    return default(Categories);
                }
                return this.ioModule.Category; 
            }
        }

        /// <summary>
        /// Gets the module id of this module
        /// </summary>
        public byte ModuleID
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ModuleID; 
            }
            // Writing ModuleID without module info is dropped, and reading it back then gives 0.
            set
            {
                if (this.ioModule != null)
                {
                    this.ioModule.UpdateModuleID(value);
                }
            }
        }

        /// <summary>
        /// Module Revision. It is part of the VendorID, ModuleID and ModuleRevision - which form a key to identify an IO module.
        /// </summary>
        public ushort ModuleRevision
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ModuleRevision;
            }
        }

        /// <summary>
        /// MajorRev
        /// </summary>
        public ushort MajorRev
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.MajorRev;
            }
        }

        /// <summary>
        /// MinorRev
        /// </summary>
        public ushort MinorRev
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.MinorRev;
            }
        }

        /// <summary>
        /// Gets the set of device-families that this device belongs to
        /// </summary>
        public string Series
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.Series;
            }
        }

        /// <summary>
        /// Gets the device key for this device
        /// </summary>
        public string DeviceKey
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.DeviceKey; 
            }
        }

        /// <summary>
        /// Indicates if the specified module is the default revision or not
        /// </summary>
        public bool IsDefaultRevision
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return false;
                }
                return this.ioModule.IsDefaultRevision; 
            }
        }

        /// <summary>
        /// Gets the input data count
        /// </summary>
        public byte InputDataCount
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.InputDataCount;
            }
        }

        /// <summary>
        /// Gets the input count
        /// </summary> 
        public byte NumOfInputs
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfInputs; 
            }
        }

        /// <summary>
        /// Gets the input offset
        /// </summary>
        public byte InputsOffset
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.InputsOffset; 
            }
        }

        /// <summary>
        /// Gets the input word count
        /// </summary>
        public byte NumOfInputConfigGrps
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfInputConfigGrps; 
            }
        }

        /// <summary>
        /// Gets the output data count
        /// </summary>
        public byte OutputDataCount
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.OutputDataCount;
            }
        }

        /// <summary>
        /// Gets the output count
        /// </summary>
        public byte NumOfOutputs
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfOutputs; 
            }
        }

        /// <summary>
        /// Gets the output offset
        /// </summary>
        public byte OutputsOffset
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.OutputsOffset; 
            }
        }

        /// <summary>
        /// Gets the output word count
        /// </summary>
        public byte NumOfOutputConfigGrps
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfOutputConfigGrps; 
            }
        }

        /// <summary>
        /// Gets the status data count
        /// </summary>
        public byte NumOfStatus
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfStatus;
            }
        }

        /// <summary>
        /// Gets the status offset
        /// </summary>
        public byte StatusOffset
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.StatusOffset; 
            }
        }

        /// <summary>
        /// Gets the control data count
        /// </summary>
        public byte NumOfControls
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfControls; 
            }
        }

        /// <summary>
        /// Gets the control offset
        /// </summary>
        public byte ControlOffset
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.ControlOffset; 
            }
        }

        /// <summary>
        /// Gets the config word count
        /// </summary>
        public byte NumOfConfigData
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfConfigData; 
            }
        }

        /// <summary>
        /// Gets the number of unused inputs
        /// </summary>
        public byte NumOfUnusedInputs
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfUnusedInputs; 
            }
        }
        /// <summary>
        /// Gets the number of unused outputs
        /// </summary>
        public byte NumOfUnusedOutputs
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.NumOfUnusedOutputs; 
            }
        }

        /// <summary>
        /// Gets the ConfigDataAccessor which provides WriteXmlData and ReadXmlData
        /// </summary>
        public IConfigDataAccessor DataAccessor
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.DataAccessor; 
            }
        }

        /// <summary>
        /// Provides the type of UI support that the module provides
        /// </summary>
        public int UISupport
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.UISupport; 
            }
        }

       

        /// <summary>
        /// Gets the Image in XML property
        /// </summary>
        public System.Drawing.Image ModuleImage
        {
            get 
            {
                if(this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.ModuleImage; 
            }
        }

        /// <summary>
        /// Image object present in xml file
        /// </summary>
        public System.Drawing.Image ModuleIcon
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.ModuleIcon; 
            }
        }

        /// <summary>
        /// Gets the list of device families that this device supports
        /// </summary>
        public List<string> TargetFamilies
        {
            get
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.TargetFamilies; 
            }
        }

        /// <summary>
        /// Gets the list of specific devices (families exceptions) are supported
        /// </summary>
        public List<string> TargetExceptions
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.TargetExceptions; 
            }   
        }

        /// <summary>
        /// Gets the name of the UDFB library
        /// </summary>
        public string UDFBLibrary
        {
            get
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.UDFBLibrary;
            }
        }

        /// <summary>
        /// Gets the help file name
        /// </summary>
        public string HelpFile
        {
            get
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.HelpFile; 
            }
        }

        /// <summary>
        /// Gets the supported slots of the module in a bitmask
        /// </summary>
        public ushort SupportedSlots
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.SupportedSlots; 
            }
        }      

        /// <summary>
        ///  Gets the list of registered CIP classes for this module
        /// </summary>
        public List<ushort> CipClass
        {
            get 
            {
                if (this.ioModule == null)
                    return null;
                return this.ioModule.CipClass; 
            }
        }

        /// <summary>
        /// Gets the Image name
        /// </summary>
        public string ModuleImageName
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.ModuleImageName; 
            }
        }

        /// <summary>
        /// Gets the Icon name
        /// </summary>
        public string ModuleIconName
        {
            get
            {
                if (this.ioModule == null)
                {
                    return string.Empty;
                }
                return this.ioModule.ModuleIconName;
            }
        }

        /// <summary>
        /// Gets the information about the company that produced this module
        /// </summary>
        public ICompanyInfo CompanyInfo
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.CompanyInfo; 
            }
        }

        /// <summary>
        /// Gets the name of the vendor who provided this CCP
        /// </summary>
        public string VendorName
        {
            get 
            {
                if (this.ioModule == null)
                {
                    return null;
                }
                return this.ioModule.VendorName; 
            }
        }

        /// <summary>
        /// Gets the max number of slots that this module can take
        /// </summary>
        public ushort MaxNumInSlots
        {
            get
            {
                if (this.ioModule == null)
                {
                    return 0;
                }
                return this.ioModule.MaxNumInSlots; 
            }
        }
        #endregion

        /// <summary>
        /// CompareTo
        /// </summary>
        /// <param name="other">other module</param>
        /// <returns>the result of comparing the module info with the other module, or -1 if there is no module info</returns>
        public int CompareTo(IIOModule other)
        {
            // Without module info this instance always sorts before other, even against another
            // instance that also has none, so the ordering is not symmetric in that case.
            if (this.ioModule == null)
            {
                return -1;
            }
            return ioModule.CompareTo(other);
        }  
    }


    /// <summary>
    /// LinkCommand
    /// </summary>
    public class LinkCommand : ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly Action _execute;

        /// <summary>
        /// LinkCommand
        /// </summary>
        /// <param name="execute"></param>
        public LinkCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// canExecute may be null, meaning the command can always run.
        /// </summary>
        public LinkCommand(Action execute, Func<bool> canExecute)
        {            
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// CanExecute
        /// </summary>
        /// <param name="parameter"></param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // A null predicate counts as always executable, so the parameter is never consulted.
            return _canExecute == null || _canExecute();
        }

        /// <summary>
        /// CanExecuteChanged
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Handlers are hooked to CommandManager.RequerySuggested only when a predicate
                // exists; an always-executable command never needs requerying, so subscriptions
                // are dropped.
                if (this._canExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                // The same condition as add keeps remove symmetric, so an unsubscribe never
                // detaches a handler that add never attached.
                if (this._canExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        /// <param name="parameter"></param>
        public void Execute(object parameter)
        {
            // The command parameter is ignored; the action takes no input.
            _execute();
        }
    }
}
